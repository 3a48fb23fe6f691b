/*
 * SQLite row recording a downloaded file's name, path and DownloadType. Id has no AutoIncrement,
 * so callers supply it.
 */
using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;
using System.Runtime.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    public class FileDownload : IEntity
    {
        [PrimaryKey]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Path { get; set; }

        [DataMember]
        public DownloadType Type { get; set; }
    }
}
