/*
 * Reads layout rows through the base repository, always returned in a fixed hierarchical order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;

namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class LayoutRepository : BaseRepository<Layout>, ILayoutRepository
    {
        /// <summary>
        /// Sorts by Level, then by Sequence within a level. For example, rows (2,1), (1,5) and
        /// (1,2) come back as (1,2), (1,5), (2,1).
        /// </summary>
        public async Task<IList<Layout>> GetAll()
        {
            return await this.DbSet()
                .OrderBy(l => l.Level)
                .ThenBy(l => l.Sequence)
                .ToListAsync();
        }
    }
}
