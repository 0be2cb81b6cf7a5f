/*
 * Serves pages of the image library, newest ID first, filtered by a caller-supplied condition.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 图片库服务
    /// </summary>
    public class PictureClassifyService : Service<ImageText>, IpictureClassifyService
    {
        public List<ImageText> GetPictureClassify(string where, int pageIndex, int pageSize, out int total)
        {
            // The parameters arrive as pageIndex, pageSize and are passed to GetPaged in its
            // pageSize, pageIndex order.
            return Repository.GetPaged(where, "ID DESC", pageSize, pageIndex, out total);
        }
    }
}
