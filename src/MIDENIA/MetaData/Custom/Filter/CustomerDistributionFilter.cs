/*
 * Query criteria for distributor lists. Because PageNum counts from 1, the rows skipped before a
 * page are (PageNum - 1) * PageSize; page 3 at size 20 starts after 40 rows.
 */
namespace MIDENIA.MetaData.Custom.Filter
{
    /// <summary>
    /// 分销商查询条件：Type为会员类型，SearchName为会员账号或微店名称中的文字，AuditStatus为微店审核状态，PageNum从1起
    /// </summary>
    public class CustomerDistributionFilter
    {
        public int PageNum { get; set; }

        public int PageSize { get; set; }

        public int Type { get; set; }

        public string SearchName { get; set; }

        public int AuditStatus { get; set; }
    }
}
