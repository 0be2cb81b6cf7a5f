/*
 * Contract for the Element service, adding no members to IService.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Delivery.Model;

namespace MIDENIA.Service.Delivery.Services.Interfaces
{
    public interface IElementService : IService<Element>
    {
    }
}
