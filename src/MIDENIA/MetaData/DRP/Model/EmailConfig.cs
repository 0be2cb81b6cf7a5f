/*
 * Mail server settings. IsUsed and IsDel are ints used as flags rather than bools, and IsDel marks
 * a deletion without removing the row.
 */
namespace MIDENIA.MetaData.DRP.Model
{
    /// <summary>
    /// 邮件服务器：IsUsed为1的是在用的服务器，IsDel为1的已删除
    /// </summary>
    public class EmailConfig
    {
        public int ID { get; set; }

        public string Smtp { get; set; }

        public int Port { get; set; }

        public string Name { get; set; }

        public string LoginID { get; set; }

        public string LoginPass { get; set; }

        public string RevertEmail { get; set; }

        public int IsUsed { get; set; }

        public string Code { get; set; }

        public string SendType { get; set; }

        public int IsDel { get; set; }
    }
}
