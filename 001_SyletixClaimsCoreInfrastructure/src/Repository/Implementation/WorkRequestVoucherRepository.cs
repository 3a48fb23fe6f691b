/*
 * Keeps the vouchers attached to work requests: lookup by request, rows still awaiting
 * synchronization, a check for a pending internal budget, and a bulk delete that spares chosen
 * requests.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.FwkMobile.Repository;

namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class WorkRequestVoucherRepository : BaseRepository<WorkRequestVoucher>, IWorkRequestVoucherRepository
    {
        public async Task<IList<WorkRequestVoucher>> GetByWorkRequestId(int workRequestId)
        {
            return await DbSet().Where(v => v.WorkRequestId == workRequestId).ToListAsync();
        }

        public async Task<IList<WorkRequestVoucher>> GetAllUnsynchronized()
        {
            // Only Synchronized rows are left out, so rows in every other state, Deleted included,
            // come back.
            return await DbSet().Where(v => v.State != SynchronizationState.Synchronized).ToListAsync();
        }

        public async Task<bool> HasInternalBudgetToAuthorize(int workRequestId)
        {
            // True only when exactly one voucher of type PRI for the request has no Authorization;
            // zero or two such vouchers both give false.
            return await DbSet().CountAsync(v => v.WorkRequestId == workRequestId && v.VoucherTypeParameter1 == "PRI" && v.Authorization == null) == 1;
        }

        public async Task RemoveAll(IEnumerable<int> doNotRemove)
        {
            // Ids 3 and 7 become NOT IN ('3','7') inside one transaction, deleting vouchers of
            // every other request; an empty set falls back to the parameterless RemoveAll.
            if (doNotRemove.Count() > 0)
                await _db.RunInTransactionAsync(db => {
                    db.Execute("DELETE FROM WorkRequestVoucher" +
                        " WHERE WorkRequestId NOT IN (" + string.Join(",", doNotRemove.Select(x => string.Format("'{0}'", x))) + ")");
                });
            else
                await RemoveAll();
        }
    }
}
