/*
 * Asset storage contract adding a list query filtered by a work-request visibility flag and
 * optional layout strings, and a lookup by string key.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;

namespace Syletix.Claims.Core.Infrastructure.Repository.Interfaces
{
    public interface IAssetRepository
        : IBaseRepository<Asset>
    {
        Task<List<Asset>> GetAll(bool onlyShowInWorkRequest, IEnumerable<string> layout = null );

        Task<Asset> GetByKey(string key);
    }
}
