using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;

namespace Syletix.Claims.Core.Infrastructure.Services.Interfaces
{
    /// <summary>
    /// Assets, read with an optional layout filter.
    /// </summary>
    public interface IAssetService : IBaseService
    {
        //Todos los elementos que pertencen al layout indicado y a sus Subclases
        Task<List<AssetDto>> GetAll(bool onlyShowInWorkRequest, LayoutDto filterLayout = null);

        Task<AssetDto> GetById(int id);

        /// <summary>
        /// Looks up an entity by its text key instead of its id.
        /// </summary>
        Task<EntityDto> GetByKey(string key);
    }
}
