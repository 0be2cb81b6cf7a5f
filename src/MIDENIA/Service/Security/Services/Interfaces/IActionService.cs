/*
 * Service contract for Action entities, adding nothing to the generic IService.
 */
using MIDENIA.Framework.Services;

namespace MIDENIA.Service.Security.Services.Interfaces
{
    public interface IActionService : IService<MIDENIA.MetaData.Security.Model.Action>
    {
    }
}
