/*
 * Repository for ImageGroup rows, with nothing beyond the generic base.
 */
using MIDENIA.Framework.Data;
using MIDENIA.MetaData.DRP.Model;

namespace MIDENIA.Service.DRP.Data
{
    public class ImageGroupRepository : Repository<ImageGroup>
    {
    }
}
