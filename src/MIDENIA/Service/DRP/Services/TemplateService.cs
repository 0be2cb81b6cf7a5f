/*
 * Lists one channel's front-site templates ordered by ID; an unknown channel code gives an empty
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.DRP.Model;

namespace MIDENIA.Service.DRP.Services
{
    /// <summary>
    /// 渠道前台网站的模板
    /// </summary>
    public class TemplateService : Service<Template>
    {
        public List<Template> GetTemplatList(string channelCode)
        {
            return Filter(t => t.ChannelCode == channelCode).OrderBy(t => t.ID).ToList();
        }
    }
}
