/*
 * Reads the CategoryDetail rows that belong to one Category by matching their CategoryId Guid;
 * when none match, the result is an empty list rather than null.
 */
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class CategoryDetailRepository : BaseRepository<CategoryDetail>, ICategoryDetailRepository
    {
        public async Task<IList<CategoryDetail>> GetByCategoryId(Guid categoryId)
        {
            return await DbSet().Where(d => d.CategoryId == categoryId).ToListAsync();
        }
    }
}
