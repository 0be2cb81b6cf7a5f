/*
 * The text message template for a promotion. Under its Code format, promotion 42 gives P000042.
 * Promotion.MessageID links a promotion to its template.
 */
using System;

namespace MIDENIA.MetaData.Customer.Model
{
    /// <summary>
    /// 促销的短信模板：Code为"P"加补足6位的促销ID，Type为C群发
    /// </summary>
    public class Message
    {
        public int ID { get; set; }

        public string Code { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }

        public string Type { get; set; }

        public int Source { get; set; }

        public string SendUserIP { get; set; }

        public DateTime CreateDate { get; set; }

        public DateTime ModifyDate { get; set; }
    }
}
