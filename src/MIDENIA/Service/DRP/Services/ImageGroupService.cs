/*
 * Applies a batch of image edits for one SysGroupID, sent as XML entity elements. Action A adds an
 * image, D deletes one, and any other action updates one. All changes are staged on the shared
 * repository and written by one SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Linq;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.DRP.Model;
using MIDENIA.Service.DRP.Data;
using MIDENIA.Service.DRP.Services.Interfaces;

namespace MIDENIA.Service.DRP.Services
{
    public class ImageGroupService : Service<ImageGroup>, IImageGroupService
    {
        public ImageGroupService()
            : base(new ImageGroupRepository())
        {
        }

        public new List<ImageGroup> Filter(Expression<Func<ImageGroup, bool>> predicate)
        {
            return base.Filter(predicate).ToList();
        }

        /// <summary>
        /// 页面把xml中的"&lt;"写作"&amp;lt;"发送（请求验证不收"&lt;"开头的标记），这里还原
        /// </summary>
        public int AddFirstPageRollImages(string xml, string user, int sysGroupId)
        {
            foreach (XElement entity in XDocument.Parse(xml.Replace("&lt;", "<")).Root.Elements("entity"))
            {
                string action = (string)entity.Attribute("action");
                ImageGroup image;
                if (action == "A")
                {
                    image = new ImageGroup { SysGroupID = sysGroupId, Title = string.Empty, Alt = string.Empty, CreatedBy = user, DateCreated = DateTime.Now };
                    Repository.Add(image);
                }
                else
                {
                    // If an entity other than A has no id attribute, this cast throws and aborts
                    // the batch before anything is saved.
                    int id = (int)entity.Attribute("id");
                    // Images are looked up by ID within the given group only, so an ID from
                    // another group, or a missing ID, is skipped.
                    image = Find(i => i.ID == id && i.SysGroupID == sysGroupId);
                    if (image == null)
                    {
                        continue;
                    }
                    if (action == "D")
                    {
                        Repository.Remove(image);
                        continue;
                    }
                }
                // Added and updated images take their URL from the element text. A missing linkUrl
                // becomes empty and a missing sort becomes 0.
                image.ImageUrl = entity.Value;
                image.Hyperlink = (string)entity.Attribute("linkUrl") ?? string.Empty;
                image.SortOrder = (int?)entity.Attribute("sort") ?? 0;
                image.ModifiedBy = user;
                image.DateModified = DateTime.Now;
            }
            return Repository.SaveChanges();
        }
    }
}
