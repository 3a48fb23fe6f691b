/*
 * Queries and deletes Attachment rows by owning entity, entity type and synchronization state,
 * building on the base repository's DbSet and predicate-based Remove.
 */
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class AttachmentRepository : BaseRepository<Attachment>, IAttachmentRepository
    {
        /// <summary>
        /// Both ids must match; an entity with no attachments gives an empty list.
        /// </summary>
        public async Task<List<Attachment>> GetAllByEntity(int entityId, int entityTypeId)
        {
            return await DbSet().Where(w => w.EntityId == entityId && w.EntityTypeId == entityTypeId).ToListAsync();
        }

        public async Task<List<Attachment>> GetAllByEntityType(int entityTypeId)
        {
            return await DbSet().Where(w => w.EntityTypeId == entityTypeId).ToListAsync();
        }

        /// <summary>
        /// Returns rows in any State except Synchronized.
        /// </summary>
        public async Task<List<Attachment>> GetAllUnsynchronizedByEntityType(int entityTypeId)
        {
            return await DbSet().Where(w => w.EntityTypeId == entityTypeId && w.State != Domain.SynchronizationState.Synchronized).ToListAsync();
        }

        /// <summary>
        /// Matches on the Id column, whereas RemoveByAttachmentId matches AttachmentId.
        /// </summary>
        public async Task<bool> Exists(int id)
        {
            return await DbSet().FirstOrDefaultAsync(a => a.Id == id) != null;
        }

        /// <summary>
        /// Deletes only rows already Synchronized, so unsynchronized attachments of that type
        /// survive.
        /// </summary>
        public async Task RemoveAllSynchronizedByEntityType(int entityTypeId)
        {
            await Remove(w => w.EntityTypeId == entityTypeId && w.State == Domain.SynchronizationState.Synchronized);
        }

        /// <summary>
        /// Takes entityTypeId first, the reverse of GetAllByEntity's argument order.
        /// </summary>
        public async Task RemoveAllByEntityId(int entityTypeId, int entityId)
        {
            await Remove(w => w.EntityTypeId == entityTypeId && w.EntityId == entityId);
        }
        public async Task RemoveByAttachmentId(int id)
        {
            await Remove(w => w.AttachmentId == id);
        }
    }
}
