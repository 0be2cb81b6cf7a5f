/*
 * Contract for card types whose add and edit also take the custom fields of a table type;
 * tableTypeId selects which field rows the submitted list replaces.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.WeiXin.Model;

namespace MIDENIA.Portal.WeiXin.Services.Interfaces
{
    /// <summary>
    /// 会员卡类型服务
    /// </summary>
    public interface ICustomerCardTypeService : IService<CustomerCardType>
    {
        int AddCustomerCardType(CustomerCardType customerCardType, List<SelfFieldName> selfFieldNames, int tableTypeId);

        int EditCustomerCardType(CustomerCardType customerCardType, List<SelfFieldName> selfFieldNames, int tableTypeId);

        int RemoveCustomerCardType(CustomerCardType customerCardType);
    }
}
