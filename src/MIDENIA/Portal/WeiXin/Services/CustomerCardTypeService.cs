/*
 * Saves membership card types together with the custom fields of their table type. Each add or
 * edit first saves the card type, then replaces all SelfFieldName rows of tableTypeId with the
 * submitted list.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;
using MIDENIA.Portal.WeiXin.Services.Interfaces;

namespace MIDENIA.Portal.WeiXin.Services
{
    /// <summary>
    /// 会员卡类型服务：保存卡类型时，表类型的自定义字段换成提交的字段；删除卡类型时字段保留，供再次添加时使用
    /// </summary>
    public class CustomerCardTypeService : Service<CustomerCardType>, ICustomerCardTypeService
    {
        public int AddCustomerCardType(CustomerCardType customerCardType, List<SelfFieldName> selfFieldNames, int tableTypeId)
        {
            Repository.Add(customerCardType);
            // The result adds the card-type rows written to the field rows written, so the count
            // alone does not show which part succeeded.
            return Repository.SaveChanges() + SaveSelfFieldNames(selfFieldNames, tableTypeId);
        }

        public int EditCustomerCardType(CustomerCardType customerCardType, List<SelfFieldName> selfFieldNames, int tableTypeId)
        {
            Repository.Modify(customerCardType);
            return Repository.SaveChanges() + SaveSelfFieldNames(selfFieldNames, tableTypeId);
        }

        public int RemoveCustomerCardType(CustomerCardType customerCardType)
        {
            return Remove(customerCardType);
        }

        private static int SaveSelfFieldNames(List<SelfFieldName> selfFieldNames, int tableTypeId)
        {
            var repository = new Repository<SelfFieldName>();
            // The table type's existing fields are removed first, so the submitted list becomes
            // the complete set; an empty list clears them all.
            repository.Remove(f => f.SelfTableTypeID == tableTypeId);
            selfFieldNames.ForEach(repository.Add);
            return repository.SaveChanges();
        }
    }
}
