/*
 * Contract for delivery-address services: a batch modify plus single add, modify and remove. Each
 * returns an int count from the implementation.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;

namespace MIDENIA.Service.Customer.Services.Interfaces
{
    /// <summary>
    /// 收货地址服务
    /// </summary>
    public interface IAddressService : IService<Address>
    {
        int ModifyAddresses(List<Address> addresses);

        int RemoveAddress(Address address);

        int ModifyAddress(Address address);

        int AddAddress(Address address);
    }
}
