/*
 * Reads and prunes locally stored work requests through the DbSet and Remove helpers inherited
 * from BaseRepository. Most queries skip rows whose State is Deleted. Each list method has a count
 * method with the same predicate, so a change to one filter must be copied to its partner or
 * counts and lists will disagree. The close date and Accordance fields split non-deleted requests
 * into three groups: in management, pending accordance and finished.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using System.Linq.Expressions;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.FwkMobile.Repository;

namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class WorkRequestRepository : BaseRepository<WorkRequest>, IWorkRequestRepository
    {
        public async Task<List<WorkRequest>> GetAllUnsynchronized()
        {
            // Only the Synchronized state is excluded, so rows marked Deleted are returned too.
            return await DbSet().Where(w => w.State != SynchronizationState.Synchronized).ToListAsync();
        }

        public async Task<List<WorkRequest>> GetAllAuthorized()
        {
            // Passes requests with no urgency value, whether null or empty, or with Authorize set
            // to true; unlike most queries here, it does not exclude Deleted rows.
            return await DbSet().Where(w => w.Parameter1Urgency == null || w.Parameter1Urgency == "" || (w.Authorize != null && w.Authorize == true)).ToListAsync();
        }

        public async Task<List<WorkRequest>> GetAll()
        {
            return await DbSet().Where(w => w.State != SynchronizationState.Deleted).ToListAsync();
        }

        public async Task<int> GetAllCount()
        {
            return await DbSet().CountAsync(w => w.State != SynchronizationState.Deleted);
        }

        public async Task<List<WorkRequest>> GetPendingAccordance(int id = 0)
        {
            // A request with a close date but no Accordance lands here. The id bound returns only
            // later rows: passing 40 yields Ids from 41 up, and the default 0 takes every positive
            // Id.
            return await DbSet().Where(w => w.State != SynchronizationState.Deleted && w.WorkOrderCloseDate != null && w.Accordance == null && w.Id > id).ToListAsync();
        }

        public async Task<int> GetPendingAccordanceCount()
        {
            return await DbSet().CountAsync(w => w.State != SynchronizationState.Deleted && w.WorkOrderCloseDate != null && w.Accordance == null);
        }

        public async Task<List<WorkRequest>> GetInManagement()
        {
            // Neither a close date nor an Accordance yet, so these rows belong to neither the
            // pending nor the finished group.
            return await DbSet().Where(w => w.State != SynchronizationState.Deleted && w.WorkOrderCloseDate == null && w.Accordance == null).ToListAsync();
        }

        public async Task<int> GetInManagementCount()
        {
            return await DbSet().CountAsync(w => w.State != SynchronizationState.Deleted && w.WorkOrderCloseDate == null && w.Accordance == null);
        }

        public async Task<List<WorkRequest>> GetFinished()
        {
            return await DbSet().Where(w => w.State != SynchronizationState.Deleted && w.Accordance != null).ToListAsync();
        }

        public async Task<int> GetFinishedCount()
        {
            return await DbSet().CountAsync(w => w.State != SynchronizationState.Deleted && w.Accordance != null);
        }

        public async Task<List<WorkRequest>> GetToAuthorize()
        {
            // A request qualifies if it has any associated voucher type. It also qualifies if its
            // urgency is S or D and it still has neither an Authorize decision nor a WorkOrderId.
            return await DbSet().Where(w => w.State != SynchronizationState.Deleted && (!string.IsNullOrEmpty(w.AssociatedVoucherType)
                    || ((w.Parameter1Urgency == "S" || w.Parameter1Urgency == "D") && w.Authorize == null && w.WorkOrderId == null))).ToListAsync();
        }

        public async Task<int> GetToAuthorizeCount()
        {
            return await DbSet().CountAsync(w => w.State != SynchronizationState.Deleted && (!string.IsNullOrEmpty(w.AssociatedVoucherType)
                    || ((w.Parameter1Urgency == "S" || w.Parameter1Urgency == "D") && w.Authorize == null && w.WorkOrderId == null)));
        }

        public async Task RemoveAllSynchronized()
        {
            // Rows in any other state, Deleted included, stay in the table.
            await Remove(w => w.State == SynchronizationState.Synchronized);
        }
    }
}
