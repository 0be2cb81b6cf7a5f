/*
 * Code-behind for a Web Forms master page that exposes LinkContent and MainContent placeholders
 * for content pages to fill. Page_Load is empty.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using System.Web.UI.WebControls;



namespace MIDENIA.App.BMC.UI.Views.Shared
{
    public class BootstrapSite : System.Web.UI.MasterPage
    {
        protected ContentPlaceHolder LinkContent;

        protected ContentPlaceHolder MainContent;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
