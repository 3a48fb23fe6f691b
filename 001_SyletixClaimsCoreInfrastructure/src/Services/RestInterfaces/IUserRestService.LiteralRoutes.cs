/*
 * Declares Refit calls for user login, lookup, logout, registration and login configuration under
 * the mobile v2 users routes. Register and GetLoginConfiguration take no token. The other calls
 * pass the token as the Authorization header.
 */
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using Syletix.Claims.Core.Infrastructure.Services.Models.User;
using Refit;

namespace Syletix.Claims.Core.Infrastructure.Services.RestInterfaces
{
    public interface IUserRestService
    {
        [Get("/api/mobile/v2/users/login/{id}")]
        Task<UserGetDto> Login([Header("Authorization")] string token, [AliasAs("id")] int id);

        [Get("/api/mobile/v2/users/{id}")]
        Task<UserGetDto> Get([Header("Authorization")] string token, [AliasAs("id")] int id);

        /// <summary>
        /// Logout is a GET that returns the server's bool reply.
        /// </summary>
        [Get("/api/mobile/v2/users/logout/{id}")]
        Task<bool> Logout([Header("Authorization")] string token, [AliasAs("id")] int id);

        [Post("/api/mobile/v2/users/claims/register")]
        Task<MessageResultDto> Register([Body] NewUserPostDto user);

        [Get("/api/mobile/v2/users/get-login-configuration")]
        Task<LoginConfigurationGetDto> GetLoginConfiguration();
    }
}
