/*
 * Hides the inherited Filter so callers get a materialized List of channel items rather than a
 * deferred query.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Product.Model;

namespace MIDENIA.Service.Product.Services.Interfaces
{
    public interface IItemInChannelService : IService<ItemInChannel>
    {
        new List<ItemInChannel> Filter(Expression<Func<ItemInChannel, bool>> predicate);
    }
}
