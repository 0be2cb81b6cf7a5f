using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Delivery.Model;
using MIDENIA.MetaData.Delivery.View;

namespace MIDENIA.Service.Delivery.Services
{
    public class DeliveryService : Service<DeliveryTemplate>
    {
        private readonly Repository<DeliveryFee> _feeRepository = new Repository<DeliveryFee>();

        /// <summary>
        /// 所有运费模版
        /// </summary>
        public List<DeliveryTemplate> GetDeliveryTemplates()
        {
            return GetAll().OrderBy(t => t.ID).ToList();
        }

        /// <summary>
        /// 运费模版及其各目的地的运费
        /// </summary>
        public DeliveryTemplateView GetDeliveryTemplate(long id)
        {
            return new DeliveryTemplateView { DeliveryFees = _feeRepository.Filter(f => f.DeliveryTemplateID == id).ToList() };
        }

        /// <summary>
        /// 运费模版的起步运费：各目的地首重（首件）运费中最低的，没有运费时为0
        /// </summary>
        public decimal GetDeliveryCalculate(long deliveryID)
        {
            return GetDeliveryTemplate(deliveryID).DeliveryFees
                .Select(f => decimal.Parse(f.StartFee, CultureInfo.InvariantCulture)).DefaultIfEmpty(0).Min();
        }
    }
}
