/*
 * Dynamic Data edit template that shows one column as a text box. On load it copies the column's
 * maximum length and description onto the box and ties three validators to the column. On save it
 * converts the box text to the column's type and stores it under the column name. DataControl
 * exposes the same box to the framework.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace MIDENIA.App.BMC.UI.DynamicData.FieldTemplates
{
    public class DistributionSalesView_EditField : System.Web.DynamicData.FieldTemplateUserControl
    {
        protected TextBox TextBox1;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.DynamicData.DynamicValidator DynamicValidator1;

        protected void Page_Load(object sender, EventArgs e)
        {
            TextBox1.MaxLength = Column.MaxLength;
            // Only short columns narrow the box: MaxLength 10 gives 10 visible characters, while
            // 50 keeps the default width.
            if (Column.MaxLength < 20)
            {
                TextBox1.Columns = Column.MaxLength;
            }
            TextBox1.ToolTip = Column.Description;
            SetUpValidator(RequiredFieldValidator1);
            SetUpValidator(RegularExpressionValidator1);
            SetUpValidator(DynamicValidator1);
        }

        protected override void ExtractValues(System.Collections.Specialized.IOrderedDictionary dictionary)
        {
            dictionary[Column.Name] = ConvertEditedValue(TextBox1.Text);
        }

        public override Control DataControl
        {
            get
            {
                return TextBox1;
            }
        }
    }
}
