/*
 * Download record storage adding a GetById overload that pairs the int id with a DownloadType,
 * beside the base id-only one.
 */
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;

namespace Syletix.Claims.Core.Infrastructure.Repository.Interfaces
{
    public interface IFileDownloadRepository
        : IBaseRepository<FileDownload>
    {
        Task<FileDownload> GetById(int id, DownloadType type);
    }
}
