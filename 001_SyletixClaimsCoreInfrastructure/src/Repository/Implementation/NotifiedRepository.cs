/*
 * Keeps a notified marker per entity name. Both lookups return the highest EntityId stored for
 * that name, or 0 when none exists. Insert deletes every row for the entity and then adds the new
 * one, leaving just that row.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;

namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class NotifiedRepository : BaseRepository<Notified>, INotifiedRepository
    {
        public async Task<int> GetLastNotifiedEntityId(Type entity)
        {
            // Matches on Type.ToString(), the full type name, so the string overload finds the
            // same rows only when given that exact form.
            var typeString = entity.ToString();
            var entityRecord = await this.DbSet().Where(x => x.Entity == typeString)
                .OrderByDescending(x => x.EntityId).FirstOrDefaultAsync();

            return entityRecord?.EntityId ?? 0;
        }
        
        public async Task<int> GetLastNotifiedEntityId(string entity)
        {
            var entityRecord = await this.DbSet().Where(x => x.Entity == entity)
                .OrderByDescending(x => x.EntityId).FirstOrDefaultAsync();

            return entityRecord?.EntityId ?? 0;
        }

        public async Task Insert(Notified notified)
        {
            var typeString = notified.Entity;
            // The delete and insert run in one transaction, so if the insert fails the delete is
            // undone and the previous rows remain.
            await this._db.RunInTransactionAsync(
                (db) =>
                {
                    db.Table<Notified>().Where(w => w.Entity == typeString)
                        .Delete();
                    db.Insert(notified);
                });
        }
    }
}
