/*
 * Voucher storage for work requests: per-request lookup, unsynchronized vouchers, a yes/no check
 * for an internal budget awaiting authorization on one request, and bulk removal by a doNotRemove
 * list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;

namespace Syletix.Claims.Core.Infrastructure.Repository.Interfaces
{
    public interface IWorkRequestVoucherRepository
        : IBaseRepository<WorkRequestVoucher>
    {
        Task<IList<WorkRequestVoucher>> GetByWorkRequestId(int workRequestId);

        Task<IList<WorkRequestVoucher>> GetAllUnsynchronized();

        Task<bool> HasInternalBudgetToAuthorize(int workRequestId);

        Task RemoveAll(IEnumerable<int> doNotRemove);
    }
}
