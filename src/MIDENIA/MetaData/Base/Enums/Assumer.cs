/*
 * Who bears the shipping cost; Both (6) equals Sender (2) OR Receiver (4).
 */
namespace MIDENIA.MetaData.Base.Enums
{
    /// <summary>
    /// 运费承担方
    /// </summary>
    public enum Assumer
    {
        Sender = 0x02,
        Receiver = 0x04,
        Both = 0x06
    }
}
