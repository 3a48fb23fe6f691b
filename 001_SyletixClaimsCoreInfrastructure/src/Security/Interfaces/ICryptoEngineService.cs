/*
 * Text encryption contract exposing its key and initialization vector as strings, with async
 * encrypt and decrypt.
 */
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.Security.Interfaces
{
    public interface ICryptoEngineService
    {
        string Key { get; }

        string InitializationVector { get; }

        Task<string> Encrypt(string text);

        Task<string> Decrypt(string text);
    }
}
