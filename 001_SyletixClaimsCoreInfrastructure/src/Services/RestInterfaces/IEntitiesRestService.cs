/*
 * Declares six Refit GET calls, each fetching a full list of one kind of data: parameters, assets,
 * staff, layouts, field configurations or categories. Each call sends a per-call token header
 * alongside the interface-wide header.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using Syletix.Claims.Core.Infrastructure.Services.Models.FieldConfiguration;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;
using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;
using Refit;

namespace Syletix.Claims.Core.Infrastructure.Services.RestInterfaces
{
    /// <summary>
    /// The Headers attribute on the interface adds the static header named by
    /// HttpConstants.HAuthorizationToken to every method's request, on top of each method's own
    /// token header.
    /// </summary>
    [Headers(HttpConstants.HAuthorizationToken)]
    public interface IEntitiesRestService
    {
        [Get(HttpConstants.EParametersAll)]
        Task<IList<ParameterGetDto>> GetAllParameters([Header(HttpConstants.Token)] string token);
        [Get(HttpConstants.EAssetsAll)]
        Task<IList<AssetGetDto>> GetAllAssets([Header(HttpConstants.Token)] string token);
        [Get(HttpConstants.EStaffAll)]
        Task<IList<StaffGetDto>> GetAllStaff([Header(HttpConstants.Token)] string token);
        [Get(HttpConstants.ELayoutAll)]
        Task<IList<LayoutGetDto>> GetLayout([Header(HttpConstants.Token)] string token);
        [Get(HttpConstants.EFieldConfigurationAll)]
        Task<IList<FieldConfigurationGetDto>> GetFieldConfiguration([Header(HttpConstants.Token)] string token);
        [Get(HttpConstants.ECategoriesAll)]
        Task<IList<CategoryGetDto>> GetCategories([Header(HttpConstants.Token)] string token);
    }
}
