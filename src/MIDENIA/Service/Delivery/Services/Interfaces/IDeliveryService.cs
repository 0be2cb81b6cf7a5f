/*
 * Declares the delivery-template service: a paged report query that reports a total count, and a
 * call that loads one template with its fees as a view.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Delivery.Model;
using MIDENIA.MetaData.Delivery.Report;
using MIDENIA.MetaData.Delivery.View;

namespace MIDENIA.Service.Delivery.Services.Interfaces
{
    public interface IDeliveryService : IService<DeliveryTemplate>
    {
        /// <summary>
        /// 分页查询运送方式（运费模版）
        /// </summary>
        List<DeliveryReport> GetDeliveryList(string where, string groups, int pageSize, int pageIndex, out int total);

        /// <summary>
        /// 运费模版及其运费
        /// </summary>
        DeliveryTemplateView GetDeliveryTemplate(long id);
    }
}
