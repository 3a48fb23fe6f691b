/*
 * Notification tracking storage that returns the last notified entity id per entity kind, given
 * either as a Type or a string, and redeclares Insert.
 */
using System;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;

namespace Syletix.Claims.Core.Infrastructure.Repository.Interfaces
{
    public interface INotifiedRepository
        : IBaseRepository<Notified>
    {
        Task<int> GetLastNotifiedEntityId(Type entity);

        Task<int> GetLastNotifiedEntityId(string entity);

        Task Insert(Notified notified);

    }
}
