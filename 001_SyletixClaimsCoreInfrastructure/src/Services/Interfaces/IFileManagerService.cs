/*
 * Writes bytes under a file name, returning a string, and reads bytes given a file path.
 */
using System.Threading.Tasks;
using Refit;

namespace Syletix.Claims.Core.Infrastructure.Services.Interfaces
{
    public interface IFileManagerService
    {
        Task<string> Write(string fileName, byte[] data);

        Task<byte[]> Read(string filePath);
    }
}
