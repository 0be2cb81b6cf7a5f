/*
 * Manages lottery activities together with their awards, rules and an optional material row.
 * Adding or updating saves the material first to get its ID, then writes the activity, then calls
 * SaveAwardsAndRules, which deletes the activity's awards and rules and inserts the report's ones
 * as new rows. Deleting reuses that helper with an empty report before removing the activities.
 * Stopping moves the finish time of unfinished activities to now, and results come back as the
 * strings ok or no.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.MetaData.WeiXin.Report;
using MIDENIA.Portal.WeiXin.Services.Interfaces;
using V5ESB.Utilities;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 抽奖活动服务：活动在StartDate和FinishDate之间进行
    /// </summary>
    public class ActivityAwardsService : Service<ActivityAwards>, IActivityAwardsService
    {
        /// <summary>
        /// 保存新活动及其奖项、规则和图文素材（有标题时）
        /// </summary>
        public string AddActivity(AwardReport awardReport, MaterialManage materialManage, User user)
        {
            if (awardReport == null || awardReport.activityAwards == null)
            {
                return "no";
            }
            ActivityAwards activity = awardReport.activityAwards;
            // SaveAwardsAndRules reads activity.ID after Add, so the children link to the new
            // activity only if Add writes the generated key back into the object.
            activity.ID = 0;
            // With no material or an empty title, the activity keeps the MaterialManageID it came
            // with.
            activity.MaterialManageID = SaveMaterial(materialManage, activity.MaterialManageID);
            Add(activity);
            SaveAwardsAndRules(activity.ID, awardReport);
            return "ok";
        }

        /// <summary>
        /// 修改活动，其奖项和规则换为新的
        /// </summary>
        public string UpdateActivity(AwardReport awardReport, MaterialManage materialManage, User user)
        {
            // Checking that the activity exists first means an unknown ID returns no and nothing
            // is modified.
            if (awardReport == null || awardReport.activityAwards == null || Find(x => x.ID == awardReport.activityAwards.ID) == null)
            {
                return "no";
            }
            ActivityAwards activity = awardReport.activityAwards;
            activity.MaterialManageID = SaveMaterial(materialManage, activity.MaterialManageID);
            Modify(activity);
            // Awards and rules absent from the report are deleted, because the helper replaces
            // them all.
            SaveAwardsAndRules(activity.ID, awardReport);
            return "ok";
        }

        /// <summary>
        /// Returns the ID for the activity to store: materialID unchanged for null or untitled
        /// material, otherwise the saved material's ID. A saved material is set to type 2 and SonId
        /// 0 and restamped with the current time, even on update.
        /// </summary>
        private static int? SaveMaterial(MaterialManage material, int? materialID)
        {
            if (material == null || string.IsNullOrEmpty(material.Title))
            {
                return materialID;
            }
            var materials = new MaterialManageService();
            material.MessageType = 2;
            material.SonId = 0;
            material.CreateDate = DateTime.Now;
            // A nonzero ID that matches no row is reset to 0 and inserted as a new material.
            if (material.ID != 0 && materials.GetMaterialManageById(material.ID) != null)
            {
                materials.Modify(material);
            }
            else
            {
                material.ID = 0;
                materials.Add(material);
            }
            return material.ID;
        }

        /// <summary>
        /// Null award or rule lists count as empty, so an empty report only deletes the activity's
        /// children; awards are saved before rules are touched.
        /// </summary>
        private static void SaveAwardsAndRules(int activityID, AwardReport awardReport)
        {
            var awards = new Repository<Award>();
            awards.Remove(x => x.ActivityAwardsID == activityID);
            foreach (Award award in awardReport.awardList ?? new List<Award>())
            {
                // The caller's award objects are changed in place so that each is inserted as a
                // new row.
                award.ID = 0;
                award.ActivityAwardsID = activityID;
                awards.Add(award);
            }
            awards.SaveChanges();
            var rules = new Repository<ActivityRule>();
            rules.Remove(x => x.ActivItyAwardsID == activityID);
            foreach (ActivityRule rule in awardReport.activityRule ?? new List<ActivityRule>())
            {
                rule.ID = 0;
                rule.ActivItyAwardsID = activityID;
                rules.Add(rule);
            }
            rules.SaveChanges();
        }

        /// <summary>
        /// 活动及其奖项和规则，每次读出新的对象
        /// </summary>
        public AwardReport GetActivityAwardsList(int id)
        {
            // An unknown id gives a report with a null activity and empty lists, not a null
            // report.
            return new AwardReport
            {
                activityAwards = new Repository<ActivityAwards>().Find(x => x.ID == id),
                awardList = new Repository<Award>().Filter(x => x.ActivityAwardsID == id).ToList(),
                activityRule = new Repository<ActivityRule>().Filter(x => x.ActivItyAwardsID == id).ToList()
            };
        }

        /// <summary>
        /// 活动类型的JSON列表
        /// </summary>
        public string GetActivityType()
        {
            return AppHelper.JsonSerializer(new ActivityTypeService().GetAll().ToList());
        }

        public List<ActivityAwards> GetActivityAwards(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            // Sorted by ID descending; paging and the total count come from GetPaged.
            return Repository.GetPaged(where, "ID DESC", pageSize, pageIndex, out total);
        }

        /// <summary>
        /// 删除活动及其奖项和规则
        /// </summary>
        public string SetDeteleActivity(IList<string> ids)
        {
            // ToList parses every ID up front, so a non-numeric ID throws before anything is
            // deleted; a null list acts as empty.
            List<int> idList = (ids ?? new List<string>()).Select(int.Parse).ToList();
            foreach (int id in idList)
            {
                SaveAwardsAndRules(id, new AwardReport());
            }
            Repository.Remove(x => idList.Contains(x.ID));
            // Award and rule deletions were already saved by SaveAwardsAndRules, so they remain
            // whichever string is returned.
            return Repository.SaveChanges() > 0 ? "ok" : "no";
        }

        /// <summary>
        /// 停止进行中或未开始的活动：结束时间改为现在
        /// </summary>
        public string SetStopActivity(IList<string> ids)
        {
            List<int> idList = (ids ?? new List<string>()).Select(int.Parse).ToList();
            // Only activities whose FinishDate is still ahead are changed. An activity due to end
            // tomorrow gets the current time, while one that ended yesterday keeps its date.
            foreach (ActivityAwards activity in Repository.Filter(x => idList.Contains(x.ID) && x.FinishDate > DateTime.Now))
            {
                activity.FinishDate = DateTime.Now;
            }
            return Repository.SaveChanges() > 0 ? "ok" : "no";
        }
    }
}
