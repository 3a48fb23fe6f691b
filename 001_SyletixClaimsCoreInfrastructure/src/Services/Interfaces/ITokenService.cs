/*
 * Token source whose username and password are both optional.
 */
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.Services.Interfaces
{
    public interface ITokenService
    {
        Task<string> GetToken(string username = null, string password = null);
    }
}
