/*
 * Channel item service built on its own ItemInChannelRepository, whose Filter returns a List.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Product.Model;
using MIDENIA.Service.Product.Repositories;
using MIDENIA.Service.Product.Services.Interfaces;

namespace MIDENIA.Service.Product.Services
{
    public class ItemInChannelService : Service<ItemInChannel>, IItemInChannelService
    {
        public ItemInChannelService()
            : base(new ItemInChannelRepository())
        {
        }

        /// <summary>
        /// ToList runs the query during this call rather than when the caller enumerates the
        /// result.
        /// </summary>
        public new List<ItemInChannel> Filter(Expression<Func<ItemInChannel, bool>> predicate)
        {
            return base.Filter(predicate).ToList();
        }
    }
}
