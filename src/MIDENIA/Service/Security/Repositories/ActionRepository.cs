/*
 * Typed repository for security Action entities, adding nothing to the generic base.
 */
using MIDENIA.Framework.Data;

namespace MIDENIA.Service.Security.Repositories
{
    public class ActionRepository : Repository<MIDENIA.MetaData.Security.Model.Action>
    {
    }
}
