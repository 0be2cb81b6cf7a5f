namespace MIDENIA.MetaData.Customer.Enums
{
    /// <summary>
    /// 客户的角色
    /// </summary>
    public enum CustomerRole
    {
        微信客户 = 3
    }
}
