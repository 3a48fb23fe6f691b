/*
 * Voucher service adding a byte download and a VoucherDto lookup, each by int id.
 */
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models.Voucher;

namespace Syletix.Claims.Core.Infrastructure.Services.Interfaces
{
    public interface IVoucherService : IBaseService
    {
        Task<byte[]> DownloadFromInternet(int id);

        Task<VoucherDto> GetById(int id);
    }
}
