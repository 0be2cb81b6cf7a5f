/*
 * Groups a product ID, a decimal sales price and a list of Shop entries. The list is null until
 * set.
 */
using System.Collections.Generic;
using MIDENIA.MetaData.Market.Model;

namespace MIDENIA.App.BMC.UI.ViewModels.Product
{
    public class ProductPriceViewModel
    {
        public int ProductID { get; set; }
        public List<Shop> shops { get; set; }
       public  decimal SalesPrice{get;set;}
     
    }
}
