/*
 * A site template record for each channel; it is distinct from the Delivery Template class of the
 * same name.
 */
namespace MIDENIA.MetaData.DRP.Model
{
    /// <summary>
    /// 渠道前台网站的模板，Folder为模板在前台网站中的目录
    /// </summary>
    public class Template
    {
        public int ID { get; set; }

        public string ChannelCode { get; set; }

        public string Name { get; set; }

        public string Folder { get; set; }
    }
}
