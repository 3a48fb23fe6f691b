/*
 * Loads the WorkRequestAccordance rows that belong to one work request, using the DbSet inherited
 * from BaseRepository.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class WorkRequestAccordanceRepository : FwkMobile.Repository.BaseRepository<WorkRequestAccordance>, IWorkRequestAccordanceRepository
    {
        /// <summary>
        /// An id with no matching rows gives an empty list, not null.
        /// </summary>
        public async Task<IList<WorkRequestAccordance>> GetByWorkRequestId(int workRequestId) => await this.DbSet().Where(x => x.WorkRequestId == workRequestId).ToListAsync();
    }
}
