/*
 * Synchronization service adding a query for SynchronizationListItem entries on top of the shared
 * sync contract.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models;

namespace Syletix.Claims.Core.Infrastructure.Services.Interfaces
{
    public interface ISynchronizationService : IBaseService
    {
        Task<IList<SynchronizationListItem>> GetList();
    }
}
