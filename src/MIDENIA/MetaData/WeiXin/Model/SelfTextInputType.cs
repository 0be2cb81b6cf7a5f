/*
 * Lookup row of input kinds; SelfFieldName repeats the TextInputKey and TextInputValue pair taken
 * from it.
 */
namespace MIDENIA.MetaData.WeiXin.Model
{
    /// <summary>
    /// 自定义字段的输入框类型：TextInputKey为input的type，TextInputValue为显示的名称
    /// </summary>
    public class SelfTextInputType
    {
        public int ID { get; set; }

        public string TextInputKey { get; set; }

        public string TextInputValue { get; set; }
    }
}
