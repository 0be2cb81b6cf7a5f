/*
 * Print-template service adding one paged query that filters by where and returns the total match
 * count through the out parameter.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Delivery.Model;
using MIDENIA.Service.Delivery.Services.Interfaces;

namespace MIDENIA.Service.Delivery.Services
{
    public class TemplateService : Service<Template>, ITemplateService
    {
        public List<Template> GetPrintTemplateList(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            return Repository.GetPaged(where, "ID", pageSize, pageIndex, out total);
        }
    }
}
