/*
 * Wraps the shared Service base for delivery addresses. The batch modify marks each address as
 * modified and then calls SaveChanges once. Single add, modify and remove go straight to the base
 * methods.
 */
using System.Collections.Generic;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Customer.Model;
using MIDENIA.Service.Customer.Services.Interfaces;

namespace MIDENIA.Service.Customer.Services
{
    /// <summary>
    /// 收货地址服务
    /// </summary>
    public class AddressService : Service<Address>, IAddressService
    {
        public int ModifyAddresses(List<Address> addresses)
        {
            foreach (Address address in addresses)
            {
                Repository.Modify(address);
            }
            return Repository.SaveChanges();
        }

        public int RemoveAddress(Address address)
        {
            // A null address is skipped and returns zero instead of reaching Remove.
            return address == null ? 0 : Remove(address);
        }

        public int ModifyAddress(Address address)
        {
            return Modify(address);
        }

        public int AddAddress(Address address)
        {
            return Add(address);
        }
    }
}
