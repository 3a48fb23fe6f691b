/*
 * Declares Refit GET calls that each fetch one whole reference list from the mobile v2 entities
 * routes. These lists are parameters, assets, staff, layout, field configurations and categories.
 * Every call passes the token string as the Authorization header value as given, so the caller
 * must supply any scheme prefix. No call takes a filter, so each returns the full list the server
 * sends.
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
    /// Refit builds the implementation from these attributes, and each route is relative to the
    /// HttpClient base address.
    /// </summary>
    public interface IEntitiesRestService
    {
        [Get("/api/mobile/v2/entities/parameters")]
        Task<IList<ParameterGetDto>> GetAllParameters([Header("Authorization")] string token);

        [Get("/api/mobile/v2/entities/assets")]
        Task<IList<AssetGetDto>> GetAllAssets([Header("Authorization")] string token);

        [Get("/api/mobile/v2/entities/staff")]
        Task<IList<StaffGetDto>> GetAllStaff([Header("Authorization")] string token);

        [Get("/api/mobile/v2/entities/layout")]
        Task<IList<LayoutGetDto>> GetLayout([Header("Authorization")] string token);

        [Get("/api/mobile/v2/entities/field-configuration")]
        Task<IList<FieldConfigurationGetDto>> GetFieldConfiguration([Header("Authorization")] string token);

        [Get("/api/mobile/v2/entities/category")]
        Task<IList<CategoryGetDto>> GetCategories([Header("Authorization")] string token);
    }
}
