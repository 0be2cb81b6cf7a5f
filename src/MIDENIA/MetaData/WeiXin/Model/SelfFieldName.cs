/*
 * Plain row for one custom form field. It holds its table-type owner, a label, and key and value
 * pairs that match the columns of SelfFieldType and SelfTextInputType. It also holds a flag for
 * whether the field may be left empty, plus audit fields.
 */
using System;

namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 自定义字段：会员领卡时填写的资料项，按SelfTableTypeID归属表类型；TextInputKey为输入框类型
    /// </summary>
    public class SelfFieldName
    {
        public int ID { get; set; }

        public int SelfTableTypeID { get; set; }

        public string FieldName { get; set; }

        public string FieldTypeKey { get; set; }

        public string FieldTypeValue { get; set; }

        public string TextInputKey { get; set; }

        public string TextInputValue { get; set; }

        public bool IsAllowNull { get; set; }

        public string CreateBy { get; set; }

        public DateTime CreateDate { get; set; }

        public string ModifyBy { get; set; }

        public DateTime ModifyDate { get; set; }
    }
}
