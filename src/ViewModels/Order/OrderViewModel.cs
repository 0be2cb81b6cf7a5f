/*
 * Declares the order view model, which as written has no members, so its instances carry no data.
 */
using MIDENIA.MetaData.Order.Model;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.MetaData.Delivery.Model;
using MIDENIA.MetaData.Market.Model;
using MIDENIA.Service.Product;
using MIDENIA.Service.Order;
using MIDENIA.Service.Market;
using MIDENIA.Service.Delivery;
using MIDENIA.Service.Customer;

namespace MIDENIA.App.BMC.UI.ViewModels.Order
{
    public class OrderViewModel
    {
    }
}
