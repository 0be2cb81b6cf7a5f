using System.Collections.Generic;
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
        public DeliveryService()
            : base(new DeliveryTemplateRepository())
        {
        }

        public List<DeliveryReport> GetDeliveryList(string where, string groups, int pageSize, int pageIndex, out int total)
        {
            return new Repository<DeliveryReport>().GetPaged(where, "ID", pageSize, pageIndex, out total);
        }

        public DeliveryTemplateView GetDeliveryTemplate(long id)
        {
            return new DeliveryTemplateView
            {
                DeliveryTemplate = Find(t => t.ID == id),
                DeliveryFees = new DeliveryFeeRepository().Filter(f => f.DeliveryTemplateID == id).ToList()
            };
        }
    }
}
