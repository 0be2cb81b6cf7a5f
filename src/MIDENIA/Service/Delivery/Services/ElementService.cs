/*
 * Element service adding nothing to the generic Service base beyond the IElementService contract.
 */
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Delivery.Model;
using MIDENIA.Service.Delivery.Services.Interfaces;

namespace MIDENIA.Service.Delivery.Services
{
    public class ElementService : Service<Element>, IElementService
    {
    }
}
