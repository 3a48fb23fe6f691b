/*
 * Reads and deletes WorkRequestAlarm rows by WorkRequestId; RemoveAll keeps the alarms of listed
 * work requests and deletes the rest in one transaction on _db.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class WorkRequestAlarmRepository : FwkMobile.Repository.BaseRepository<WorkRequestAlarm>, IWorkRequestAlarmRepository
    {
        public async Task<IList<WorkRequestAlarm>> GetByWorkRequestId(int workRequestId) => await DbSet().Where(w => w.WorkRequestId == workRequestId).ToListAsync();

        public async Task RemoveAll(IEnumerable<int> doNotRemove)
        {
            // An empty keep-list falls back to the inherited parameterless RemoveAll; the sequence
            // is enumerated again below, so it must be re-enumerable.
            if (doNotRemove.Count() > 0)
                await this._db.RunInTransactionAsync((db) =>
                {
                    // For doNotRemove {3, 7} this runs DELETE FROM WorkRequestAlarm WHERE
                    // WorkRequestId NOT IN ('3','7').
                    db.Execute("DELETE FROM WorkRequestAlarm WHERE WorkRequestId NOT IN (" + string.Join(",", doNotRemove.Select(x => string.Format("'{0}'", x))) + ")");
                });
            else
                await RemoveAll();
        }

        public async Task RemoveByWorkRequestId(int workRequestId) => await this.Remove(a => a.WorkRequestId == workRequestId);
    }
}
