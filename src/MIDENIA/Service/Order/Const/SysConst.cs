namespace MIDENIA.Service.Order.Const
{
    /// <summary>
    /// 系统常量
    /// </summary>
    public static class SysConst
    {
        /// <summary>
        /// 平台本身的渠道代码
        /// </summary>
        public const string PLATFORM = "PLATFORM";
    }
}
