/*
 * Kind of random string to create: a digit string or a GUID.
 */
namespace MIDENIA.Framework.Web.Enum
{
    /// <summary>
    /// 随机串的种类：数字串或GUID
    /// </summary>
    public enum CreateRandomStrEnum
    {
        NumberEnum,
        GUIDEnum
    }
}
