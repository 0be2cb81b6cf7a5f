/*
 * Backs the delivery settings: it returns templates, fees, logistics companies and sender
 * addresses, mostly as JSON strings, and it stops or deletes templates and sets the flagged
 * addresses. Each repository field is created with the instance, and changes are saved through the
 * repository that loaded or removed the rows.
 */
using System.Collections.Generic;
using System.Linq;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.MetaData.Messaging;
using MIDENIA.MetaData.Delivery.Messaging;
using MIDENIA.MetaData.Delivery.Model;
using MIDENIA.Service.Delivery.Repositories;
using V5ESB.Utilities;

namespace MIDENIA.Service.Delivery.Services
{
    /// <summary>
    /// 配送方式：运费模版、运费、计价方式和发货地址的设置
    /// </summary>
    public class DispatcingService
    {
        /// <summary>
        /// 运费目的地为全国
        /// </summary>
        private const string Nationwide = "1";

        /// <summary>
        /// Maps valuation codes to display names; a code missing here, such as 2, gives an empty
        /// name in BillingMethods.
        /// </summary>
        private static readonly Dictionary<int, string> Valuations = new Dictionary<int, string>
        {
            { 0, "按件数" }, { 1, "按重量" }, { 3, "按体积" }
        };

        private readonly DeliveryTemplateRepository _templateRepository = new DeliveryTemplateRepository();

        private readonly DeliveryFeeRepository _feeRepository = new DeliveryFeeRepository();

        private readonly Repository<LogisticsAddress> _addressRepository = new Repository<LogisticsAddress>();

        private readonly Repository<ToDeliveryFee> _toFeeRepository = new Repository<ToDeliveryFee>();

        /// <summary>
        /// 可用的运送方式
        /// </summary>
        public string GetTransportation()
        {
            // Only templates with Status "N" are offered, and only ID and Name are serialized;
            // Delect sets "D", so stopped templates drop out here.
            return _templateRepository.Filter(t => t.Status == "N").Select(t => new { t.ID, t.Name }).ToList().ToJson();
        }

        public List<OnlinePayment> GetOnlinePayment()
        {
            return new Repository<OnlinePayment>().GetAll().ToList();
        }

        public List<ToDeliveryFee> GetDeliveryFee()
        {
            return _toFeeRepository.GetAll().ToList();
        }

        /// <summary>
        /// 模版中指定地区的运费
        /// </summary>
        public List<ToDeliveryFee> GetDeliveryFee(int id)
        {
            // Leaves out the nationwide row, which GetDeliveryFeeModel returns on its own.
            return _toFeeRepository.Filter(f => f.DeliveryTemplateID == id && f.Destination != Nationwide).ToList();
        }

        /// <summary>
        /// 模版的全国（默认）运费
        /// </summary>
        public ToDeliveryFee GetDeliveryFeeModel(int id)
        {
            return _toFeeRepository.Find(f => f.DeliveryTemplateID == id && f.Destination == Nationwide);
        }

        /// <summary>
        /// 计价方式的名称
        /// </summary>
        public string BillingMethods(int id)
        {
            string name;
            return Valuations.TryGetValue(id, out name) ? name : string.Empty;
        }

        /// <summary>
        /// 启用的物流公司
        /// </summary>
        public string GetDespatchingLogistics()
        {
            // Reads companies through a new LogisticsCompanyService and applies the same Status
            // "N" rule as for templates.
            return new LogisticsCompanyService().Filter(c => c.Status == "N").Select(c => new { c.ID, c.Name }).ToList().ToJson();
        }

        public string GetLogisticsAddress()
        {
            return _addressRepository.GetAll().ToList().ToJson();
        }

        public string DeleteDispatching(int id)
        {
            // Deleting one template reuses the batch path, so its fees are removed as well.
            return AllDeleteTransportation(new List<string> { id.ToString() });
        }

        /// <summary>
        /// 停用运送方式
        /// </summary>
        public string Delect(int id)
        {
            DeliveryTemplate template = _templateRepository.Find(t => t.ID == id);
            if (template == null)
            {
                // An unknown ID returns error JSON with code -1 instead of throwing.
                return new Error("-1", "运送方式不存在").ToJson();
            }
            template.Status = "D";
            _templateRepository.SaveChanges();
            return Error.Empty.ToJson();
        }

        /// <summary>
        /// 删除运送方式及其运费
        /// </summary>
        public string AllDeleteTransportation(List<string> ids)
        {
            // IDs are compared as strings, so "07" does not match template 7. Templates and their
            // fees are removed through separate repositories and saved one after the other,
            // templates first.
            _templateRepository.Remove(t => ids.Contains(t.ID.ToString()));
            _feeRepository.Remove(f => ids.Contains(f.DeliveryTemplateID.ToString()));
            _templateRepository.SaveChanges();
            _feeRepository.SaveChanges();
            return Error.Empty.ToJson();
        }

        /// <summary>
        /// 设为大件商品发货地址
        /// </summary>
        public void UpdatesendOutGoods(int id)
        {
            // Loads every address and sets Type true only on the given ID, so at most one address
            // carries the flag; an unknown ID clears it on all of them.
            foreach (LogisticsAddress address in _addressRepository.GetAll())
            {
                address.Type = address.ID == id;
            }
            _addressRepository.SaveChanges();
        }

        /// <summary>
        /// 设为默认发货地址
        /// </summary>
        public void UpdateIsDefault(int id)
        {
            // Same pattern for IsDefault: with addresses 1, 2, 3 and id 2 the flags become false,
            // true, false.
            foreach (LogisticsAddress address in _addressRepository.GetAll())
            {
                address.IsDefault = address.ID == id;
            }
            _addressRepository.SaveChanges();
        }
    }
}
