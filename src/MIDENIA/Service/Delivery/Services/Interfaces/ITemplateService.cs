/*
 * Declares the print-template service, with one paged query that reports the total match count
 * through an out parameter.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Delivery.Model;

namespace MIDENIA.Service.Delivery.Services.Interfaces
{
    public interface ITemplateService : IService<Template>
    {
        /// <summary>
        /// 分页查询打印模板
        /// </summary>
        List<Template> GetPrintTemplateList(string where, string groups, int pageSize, int pageIndex, out int total);
    }
}
