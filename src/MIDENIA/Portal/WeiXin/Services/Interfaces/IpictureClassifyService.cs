/*
 * Contract for the picture library, with a paged query by a raw where clause; here pageIndex comes
 * before pageSize.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 图片库服务
    /// </summary>
    public interface IpictureClassifyService : IService<ImageText>
    {
        List<ImageText> GetPictureClassify(string where, int pageIndex, int pageSize, out int total);
    }
}
