/*
 * Accordance storage adding a lookup of the accordance rows belonging to one work request, by its
 * int id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;

namespace Syletix.Claims.Core.Infrastructure.Repository.Interfaces
{
    public interface IWorkRequestAccordanceRepository
        : IBaseRepository<WorkRequestAccordance>
    {
        Task<IList<WorkRequestAccordance>> GetByWorkRequestId(int workRequestId);
    }
}
