/*
 * Declares the Refit login call, which posts the credentials form-url-encoded to /token and reads
 * the reply as a TokenDto.
 */
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models.User.Token;
using Refit;

namespace Syletix.Claims.Core.Infrastructure.Services.RestInterfaces
{
    public interface ITokenRestService
    {
        [Post("/token")]
        Task<TokenDto> Login([Body(BodySerializationMethod.UrlEncoded)] SyletixAuthorizationModelDto auth);
    }
}
