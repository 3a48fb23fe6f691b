/*
 * Category storage adding a lookup by Guid, beside the base repository's int-keyed GetById.
 */
using System;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;

namespace Syletix.Claims.Core.Infrastructure.Repository.Interfaces
{
    public interface ICategoryRepository
        : IBaseRepository<Category>
    {
        Task<Category> GetById(Guid id);
    }
}
