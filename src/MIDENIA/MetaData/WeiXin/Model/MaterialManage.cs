/*
 * Plain row for one reply material. ActivityAwardsService.SaveMaterial sets MessageType to 2,
 * SonId to 0 and CreateDate to the current time before it saves one.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 微信素材：MessageType 1文字、2单图文、3多图文；多图文的子图文SonId为首图文的ID，其余为0；ImgUrl为~/UploadFile/WeiXin/下的文件名，Text为文字内容或图文正文，Url为空时链到图文详情页
    /// </summary>
    public class MaterialManage
    {
        public int ID { get; set; }

        public int SonId { get; set; }

        /// <summary>
        /// Nullable, so a row can exist without a type code.
        /// </summary>
        public int? MessageType { get; set; }

        public string Title { get; set; }

        public string ImgUrl { get; set; }

        public string Abstract { get; set; }

        public string Text { get; set; }

        public string Url { get; set; }

        public DateTime CreateDate { get; set; }
    }
}
