/*
 * Keeps the state entries attached to work requests, looked up and deleted by WorkRequestId, with
 * a bulk delete that spares a given set of requests.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.FwkMobile.Repository;

namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class WorkRequestStateRepository : BaseRepository<WorkRequestState>, IWorkRequestStateRepository
    {
        public async Task<IList<WorkRequestState>> GetByWorkRequestId(int workRequestId)
        {
            return await DbSet().Where(s => s.WorkRequestId == workRequestId).ToListAsync();
        }

        public async Task RemoveAll(IEnumerable<int> doNotRemove)
        {
            // Count() and the later Select each enumerate doNotRemove. The ids form one quoted NOT
            // IN list, so ids 3 and 7 delete every state row whose WorkRequestId is neither 3 nor
            // 7; an empty set calls the parameterless RemoveAll instead.
            if(doNotRemove.Count() > 0)
                await _db.RunInTransactionAsync(db => {
                    db.Execute("DELETE FROM WorkRequestState" +
                        " WHERE WorkRequestId NOT IN (" + string.Join(",", doNotRemove.Select(x => string.Format("'{0}'", x))) + ")");
                });
            else
                await RemoveAll();
        }

        public async Task RemoveByWorkRequestId(int workRequestId)
        {
            await Remove(a => a.WorkRequestId == workRequestId);
        }
    }
}
