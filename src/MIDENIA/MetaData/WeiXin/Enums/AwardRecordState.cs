/*
 * Members have no explicit numbers, so they run from 0 in declared order: 未中奖 is 0 and 已兑换 is 4;
 * inserting a member shifts every stored value after it.
 */
namespace MIDENIA.MetaData.WeiXin.Enums
{
    /// <summary>
    /// 中奖记录的状态：新记录为未中奖，领奖信息齐全后为未兑奖，发放后由后台设定
    /// </summary>
    public enum AwardRecordState
    {
        未中奖,
        已中奖,
        未兑奖,
        已过期,
        已兑换
    }
}
