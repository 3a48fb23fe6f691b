/*
 * Declares the Refit POST that exchanges credentials for a TokenDto, sending the credential model
 * as a form URL-encoded body.
 */
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models.User.Token;
using Refit;

namespace Syletix.Claims.Core.Infrastructure.Services.RestInterfaces
{
    public interface ITokenRestService
    {
        [Post(HttpConstants.EToken)]
        Task<TokenDto> Login([Body(BodySerializationMethod.UrlEncoded)] SyletixAuthorizationModelDto auth);
    }

}
