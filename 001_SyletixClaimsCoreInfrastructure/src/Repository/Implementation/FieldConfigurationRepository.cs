/*
 * Reads field configuration rows through the base repository's DbSet. A row with no CategoryId is
 * global, and a row with a CategoryId belongs to that category. Option-menu lookups see only
 * global rows. Category lookups see the global rows plus the rows of the given category.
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
    public class FieldConfigurationRepository : BaseRepository<FieldConfiguration>, IFieldConfigurationRepository
    {
        public async Task<IList<FieldConfiguration>> GetByOptionMenu(int optionMenu)
        {
            return await this.DbSet()
                .Where(f => f.OptionMenu == optionMenu && f.CategoryId == null)
                .ToListAsync();
        }

        /// <summary>
        /// Returns the first global row that matches both the option menu and the field number, or
        /// no row if none matches.
        /// </summary>
        public async Task<FieldConfiguration> GetFieldByOptionMenu(int optionMenu, int field)
        {
            return await this.DbSet()
                .FirstOrDefaultAsync(f => f.OptionMenu == optionMenu && f.Field == field && f.CategoryId == null);
        }

        public async Task<IList<FieldConfiguration>> GetByCategoryId(Guid categoryId)
        {
            return await this.DbSet()
                .Where(f => f.CategoryId == null || (f.CategoryId != null && f.CategoryId == categoryId))
                .ToListAsync();
        }

        /// <summary>
        /// When a global row and a row for this category share the field number, ordering by
        /// CategoryId descending decides which one is returned first.
        /// </summary>
        public async Task<FieldConfiguration> GetFieldByCategoryId(Guid categoryId, int field)
        {
            return await this.DbSet()
                .OrderByDescending(f => f.CategoryId)
                .FirstOrDefaultAsync(f => (f.CategoryId == null || (f.CategoryId != null && f.CategoryId == categoryId)) && f.Field == field);
        }
    }
}
