/*
 * Looks up, adds, modifies and deletes payment methods, keyed either by ID or by DllName.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.DRP.Model;

namespace MIDENIA.Service.DRP.Services
{
    /// <summary>
    /// 支付方式，按支付接口（DllName）区分
    /// </summary>
    public class PaymentService : Service<Payment>
    {
        /// <summary>
        /// Type and DllName are the same key here: the type string is matched against DllName.
        /// </summary>
        public Payment GetPaymentByType(string type)
        {
            return GetPaymentByDllName(type);
        }

        public Payment GetPaymentByDllName(string dllName)
        {
            return Find(p => p.DllName == dllName);
        }

        public Payment GetPaymentByID(int id)
        {
            return Find(p => p.ID == id);
        }

        public int AddPayment(Payment payment)
        {
            return Add(payment);
        }

        public int ModifyPayment(Payment payment)
        {
            return Modify(payment);
        }

        public int DeletePaymentByID(int id)
        {
            // The payment is not loaded first; the ID condition goes straight to the repository,
            // and the save follows.
            Repository.Remove(p => p.ID == id);
            return Repository.SaveChanges();
        }
    }
}
