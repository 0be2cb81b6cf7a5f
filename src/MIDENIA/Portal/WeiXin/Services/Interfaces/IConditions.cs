/*
 * Contract for listing the auto-reply rule types as a JSON string.
 */
namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 自动回复的规则类型
    /// </summary>
    public interface IConditions
    {
        string GetConditions();
    }
}
