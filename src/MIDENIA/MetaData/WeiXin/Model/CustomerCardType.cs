/*
 * Plain row describing one membership card type. It covers how card numbers are built, the card
 * image and kind, and the default balance and points a card starts with. It also holds the expiry,
 * the bound and deleted flags, and audit fields.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 会员卡类型：卡号由CardFrontNumer、自CardStartNumber起的流水号组成，RemoveEndNumber为要避开的尾数；
    /// HandOutNum为已发放的张数，发放后不可再修改或删除
    /// </summary>
    public class CustomerCardType
    {
        public int ID { get; set; }

        public string CardName { get; set; }

        public string CardFrontNumer { get; set; }

        /// <summary>
        /// Text rather than a number, so any leading zeros in the starting serial are kept.
        /// </summary>
        public string CardStartNumber { get; set; }

        public int CreateNum { get; set; }

        public string RemoveEndNumber { get; set; }

        public string CardImgUrl { get; set; }

        public string CardType { get; set; }

        /// <summary>
        /// Spelled DefalutAmount, just as CardFrontNumer and ExpriedDate keep their spellings.
        /// </summary>
        public decimal DefalutAmount { get; set; }

        public int DefaultIntegral { get; set; }

        /// <summary>
        /// Count of cards already handed out; check it before allowing a type to be edited or
        /// deleted.
        /// </summary>
        public int HandOutNum { get; set; }

        public DateTime ExpriedDate { get; set; }

        public bool IsBound { get; set; }

        public bool IsDel { get; set; }

        public string OpenWay { get; set; }

        public string UseInstructions { get; set; }

        public string CreateBy { get; set; }

        public DateTime CreateDate { get; set; }

        public string ModifyBy { get; set; }

        public DateTime ModifyDate { get; set; }
    }
}
