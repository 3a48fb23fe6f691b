/*
 * Queries WorkRequestAccordanceConfiguration rows sorted by Order: all rows with a non-empty
 * category and Guid, the rows of one category, or the row whose Guid is Guid.Empty.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class WorkRequestAccordanceConfigurationRepository : FwkMobile.Repository.BaseRepository<WorkRequestAccordanceConfiguration>, IWorkRequestAccordanceConfigurationRepository
    {
        public async Task<IList<WorkRequestAccordanceConfiguration>> Get() => await this.DbSet().
           Where(c => c.CategoryId != Guid.Empty && c.Guid != Guid.Empty).OrderBy(c => c.Order).ToListAsync();

        /// <summary>
        /// A call written as Get() binds to the parameterless overload, because C# prefers the
        /// candidate that needs no default arguments; this overload runs only when an argument is
        /// passed.
        /// </summary>
        public async Task<IList<WorkRequestAccordanceConfiguration>> Get(Guid? categoryId = null) => await this.DbSet().
            Where(c => c.CategoryId == categoryId).OrderBy(c => c.Order).ThenBy(c => c.CategoryId).ToListAsync();

        public async Task<WorkRequestAccordanceConfiguration> GetDefault() => 
            await this.DbSet().FirstOrDefaultAsync(c => c.Guid == Guid.Empty);
    }
}
