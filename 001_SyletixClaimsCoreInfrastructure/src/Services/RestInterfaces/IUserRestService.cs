/*
 * Declares Refit calls for user login, lookup, logout and registration, plus a parameterless GET
 * of the login configuration. The first three send a token header and an id aliased by
 * ParameterConstants.Id.
 */
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using Syletix.Claims.Core.Infrastructure.Services.Models.User;
using Refit;

namespace Syletix.Claims.Core.Infrastructure.Services.RestInterfaces
{
    [Headers(HttpConstants.HAuthorizationToken)]
    public interface IUserRestService
    {
        [Post(HttpConstants.EUserLogin)]
        Task<UserGetDto> Login(
            [Header(HttpConstants.Token)] string token, [AliasAs(ParameterConstants.Id)] int id
        );
        /// <summary>
        /// The id has no Body attribute, so Refit places it in the route if the template has a
        /// matching placeholder and otherwise in the query string, even on these POST calls.
        /// </summary>
        [Post(HttpConstants.EUser)]
        Task<UserGetDto> Get(
            [Header(HttpConstants.Token)] string token, [AliasAs(ParameterConstants.Id)] int id
        );
        [Post(HttpConstants.EUserLogout)]
        Task<bool> Logout(
           [Header(HttpConstants.Token)] string token, [AliasAs(ParameterConstants.Id)] int id);

        [Post(HttpConstants.EUserRegister)]
        Task<MessageResultDto> Register([Body]NewUserPostDto user);

        [Get(HttpConstants.EUserLoginConfiguration)]
        Task<LoginConfigurationGetDto> GetLoginConfiguration();
    }

}
