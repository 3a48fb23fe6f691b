/*
 * Attachment storage contract keyed by owning entity: queries by entity and entity type, by type
 * alone, or unsynchronized by type, plus an existence check and several removals.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;

namespace Syletix.Claims.Core.Infrastructure.Repository.Interfaces
{
    public interface IAttachmentRepository
        : IBaseRepository<Attachment>
    {
        Task<List<Attachment>> GetAllByEntity(int entityId, int entityTypeId);

        Task<List<Attachment>> GetAllByEntityType(int entityTypeId);

        Task<List<Attachment>> GetAllUnsynchronizedByEntityType(int entityTypeId);

        Task<bool> Exists(int id);

        Task RemoveAllSynchronizedByEntityType(int entityTypeId);

        /// <summary>
        /// Argument order here is type first, then entity, the reverse of GetAllByEntity.
        /// </summary>
        Task RemoveAllByEntityId(int entityTypeId, int entityId);

        Task RemoveByAttachmentId(int id);
    }
}
