/*
 * Stores lottery award records and drives the prize-center list. Paged queries read the
 * AwardsManageView view, while edits and the claim step write AwardRecord. UpdateAward moves one
 * customer's record from 未中奖 to 未兑奖.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Enums;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 中奖记录服务
    /// </summary>
    public class AwardRecordService : Service<AwardRecord>, IAwardRecordService
    {
        public int ModifyAwardRecord(AwardRecord record)
        {
            return Modify(record);
        }

        public int AddAwardRecord(AwardRecord record)
        {
            return Add(record);
        }

        /// <summary>
        /// 奖品中心的一页中奖记录：页签"State-状态值"为该状态的记录，无页签时为未中奖以外的记录
        /// </summary>
        public List<AwardsManageView> GetAwardManageList(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            // The caller's clause is wrapped in parentheses so an OR inside it cannot escape the
            // AwardState test appended next.
            string condition = string.IsNullOrEmpty(where) ? "1 = 1" : "(" + where + ")";
            string state = (groups ?? "").Split(',').FirstOrDefault(g => g.StartsWith("State-"));
            // For example, groups "Date1,State-2" adds " AND AwardState = 2": Substring(6) drops
            // "State-", and Convert.ToInt32 throws if the rest is not numeric. Without a State
            // tab, records in 未中奖 are excluded.
            condition += state == null ? " AND AwardState <> " + (int)AwardRecordState.未中奖 : " AND AwardState = " + Convert.ToInt32(state.Substring(6));
            return new Repository<AwardsManageView>().GetPaged(condition, "ID DESC", pageSize, pageIndex, out total);
        }

        public int ModifyAwardRecords(List<AwardRecord> records)
        {
            foreach (AwardRecord record in records)
            {
                Repository.Modify(record);
            }
            // Changes are queued per record and saved in one call, so the result is the total
            // number of rows written.
            return Repository.SaveChanges();
        }

        /// <summary>
        /// 奖品发放：客户的未中奖记录在领奖信息齐全后成为未兑奖，等待后台发放
        /// </summary>
        public string UpdateAward(int customerID, int id)
        {
            AwardRecord record = Find(x => x.ID == id && x.CustomerID == customerID);
            // The customer check ties the record to its owner. Any state other than 未中奖 returns
            // "no", so repeating the call after a success also returns "no".
            if (record == null || record.AwardState != (int)AwardRecordState.未中奖)
            {
                return "no";
            }
            record.AwardState = (int)AwardRecordState.未兑奖;
            record.ModifyDate = DateTime.Now;
            return Modify(record) > 0 ? "ok" : "no";
        }
    }
}
