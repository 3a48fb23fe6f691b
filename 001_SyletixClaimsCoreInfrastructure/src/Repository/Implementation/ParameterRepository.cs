/*
 * Reads Parameter rows of one TypeId from the inherited DbSet, either all of them sorted by
 * Description or the single row flagged IsDefault.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class ParameterRepository : FwkMobile.Repository.BaseRepository<Parameter>, IParameterRepository
    {
        public async Task<List<Parameter>> GetAll(string parameterType) => await this.DbSet().Where(w => w.TypeId == parameterType).OrderBy(o => o.Description).ToListAsync();

        /// <summary>
        /// Yields null when no row of that type has IsDefault set.
        /// </summary>
        public async Task<Parameter> GetDefault(string parameterType) => await this.DbSet().FirstOrDefaultAsync(w => w.TypeId == parameterType && w.IsDefault);
    }
}
