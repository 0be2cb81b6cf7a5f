/*
 * Declares the image-group service: a Filter that hides the inherited one, and a batch edit that
 * applies an XML list of add, modify and delete actions to one group's images.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.DRP.Model;

namespace MIDENIA.Service.DRP.Services.Interfaces
{
    public interface IImageGroupService : IService<ImageGroup>
    {
        new List<ImageGroup> Filter(Expression<Func<ImageGroup, bool>> predicate);

        /// <summary>
        /// 按xml（&lt;values&gt;&lt;entity action="A|M|D" id sort linkUrl&gt;图片路径&lt;/entity&gt;&lt;/values&gt;）
        /// 加入、修改、删除分组中的图片，返回写入的行数
        /// </summary>
        int AddFirstPageRollImages(string xml, string user, int sysGroupId);
    }
}
