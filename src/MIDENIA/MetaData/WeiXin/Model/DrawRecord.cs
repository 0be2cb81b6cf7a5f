/*
 * Counter row for each activity and WeChat OpenID, holding how many draws were made and a draw
 * date.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 微信用户在活动中已抽奖的次数
    /// </summary>
    public class DrawRecord
    {
        public int ID { get; set; }

        public int ActivityID { get; set; }

        public string OpenID { get; set; }

        public int DrawTimes { get; set; }

        public DateTime DrawDate { get; set; }
    }
}
