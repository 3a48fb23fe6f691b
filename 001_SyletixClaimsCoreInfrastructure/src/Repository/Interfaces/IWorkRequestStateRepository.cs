/*
 * Work request state storage: fetch or remove the states of one work request, or bulk removal
 * driven by a doNotRemove id list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;

namespace Syletix.Claims.Core.Infrastructure.Repository.Interfaces
{
    public interface IWorkRequestStateRepository
        : IBaseRepository<WorkRequestState>
    {
        Task<IList<WorkRequestState>> GetByWorkRequestId(int workRequestId);

        Task RemoveAll(IEnumerable<int> doNotRemove);

        Task RemoveByWorkRequestId(int workRequestId);

    }
}
