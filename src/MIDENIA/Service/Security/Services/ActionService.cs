/*
 * Service over Action entities, offering only the generic base operations through IActionService.
 */
using MIDENIA.Framework.Services;
using MIDENIA.Service.Security.Services.Interfaces;

namespace MIDENIA.Service.Security.Services
{
    public class ActionService : Service<MIDENIA.MetaData.Security.Model.Action>, IActionService
    {
    }
}
