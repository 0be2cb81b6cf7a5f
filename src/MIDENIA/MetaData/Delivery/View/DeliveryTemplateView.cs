/*
 * Pairs one template with its fee rows; both properties start null, so callers must assign
 * DeliveryFees before adding to it.
 */
using System.Collections.Generic;
using MIDENIA.MetaData.Delivery.Model;

namespace MIDENIA.MetaData.Delivery.View
{
    /// <summary>
    /// 运费模版及其运费
    /// </summary>
    public class DeliveryTemplateView
    {
        public DeliveryTemplate DeliveryTemplate { get; set; }

        public List<DeliveryFee> DeliveryFees { get; set; }
    }
}
