/*
 * Serves delivery templates. It lists them, pages the DeliveryReport view, loads a template with
 * its fees, and works out a template's starting fee from those fees.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Delivery.Model;
using MIDENIA.MetaData.Delivery.Report;
using MIDENIA.MetaData.Delivery.View;
using MIDENIA.Service.Delivery.Repositories;
using MIDENIA.Service.Delivery.Services.Interfaces;

namespace MIDENIA.Service.Delivery.Services
{
    public class DeliveryService : Service<DeliveryTemplate>, IDeliveryService
    {
        /// <summary>
        /// Passes a DeliveryTemplateRepository to the base, so the inherited Find and GetAll go
        /// through it.
        /// </summary>
        public DeliveryService()
            : base(new DeliveryTemplateRepository())
        {
        }

        /// <summary>
        /// 所有运费模版
        /// </summary>
        public List<DeliveryTemplate> GetDeliveryTemplates()
        {
            return GetAll().OrderBy(t => t.ID).ToList();
        }

        public List<DeliveryReport> GetDeliveryList(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            return new Repository<DeliveryReport>().GetPaged(where, "ID", pageSize, pageIndex, out total);
        }

        public DeliveryTemplateView GetDeliveryTemplate(long id)
        {
            // The template may be null for an unknown ID; its fees are queried separately by
            // DeliveryTemplateID.
            return new DeliveryTemplateView
            {
                DeliveryTemplate = Find(t => t.ID == id),
                DeliveryFees = new DeliveryFeeRepository().Filter(f => f.DeliveryTemplateID == id).ToList()
            };
        }

        /// <summary>
        /// 运费模版的起步运费：各目的地首重（首件）运费中最低的，没有运费时为0
        /// </summary>
        public decimal GetDeliveryCalculate(long deliveryID)
        {
            // StartFee is text parsed with the invariant culture, so non-numeric text throws. Fees
            // 8 and 12.5 give 8, and an empty list gives 0 through DefaultIfEmpty.
            return GetDeliveryTemplate(deliveryID).DeliveryFees
                .Select(f => decimal.Parse(f.StartFee, CultureInfo.InvariantCulture)).DefaultIfEmpty(0).Min();
        }
    }
}
