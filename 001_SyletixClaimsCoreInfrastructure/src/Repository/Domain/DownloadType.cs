/*
 * Kind of downloaded file a record holds: attachment or voucher.
 */
namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    public enum DownloadType
    {
        Attachment,
        Voucher
    }
}
