/*
 * Fetches a download record matched on both its id and its download type.
 */
using System.Threading.Tasks;
using System.Linq;
using Syletix.Claims.Core.FwkMobile.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;

namespace Syletix.Claims.Core.Infrastructure.Repository.Implementation
{
    public class FileDownloadRepository : BaseRepository<FileDownload>, IFileDownloadRepository
    {
        /// <summary>
        /// If either the id or the type differs, the record is not matched and the result is the
        /// default.
        /// </summary>
        public async Task<FileDownload> GetById(int id, DownloadType type)
        {
            return await this.DbSet()
                .FirstOrDefaultAsync(f => f.Id == id && f.Type == type);
        }
    }
}
