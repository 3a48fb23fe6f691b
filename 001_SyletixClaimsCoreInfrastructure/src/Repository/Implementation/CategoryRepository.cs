/*
 * Looks up a single Category by its Guid Id, returning null when no row matches, as
 * FirstOrDefaultAsync does for a missing key.
 */
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using System;
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class CategoryRepository : BaseRepository<Category>, ICategoryRepository
    {
        public async Task<Category> GetById(Guid id)
        {
            return await DbSet().FirstOrDefaultAsync(c => c.Id == id);
        }
    }
}
