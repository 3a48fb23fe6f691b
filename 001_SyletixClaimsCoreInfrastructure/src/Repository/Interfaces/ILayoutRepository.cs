/*
 * Layout storage redeclaring a parameterless GetAll that returns IList, so implementers must
 * supply it beside the base List version.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;

namespace Syletix.Claims.Core.Infrastructure.Repository.Interfaces
{
    public interface ILayoutRepository
        : IBaseRepository<Layout>
    {
        Task<IList<Layout>> GetAll();
    }
}
