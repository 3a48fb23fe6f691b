/*
 * Declares a Refit GET that downloads a voucher stock receipt report by id, returning the raw HTTP
 * response.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Refit;

namespace Syletix.Claims.Core.Infrastructure.Services.RestInterfaces
{
    public interface IVoucherRestService
    {
        [Get("/api/mobile/v2/vouchers/get-stock-receipt/{voucherId}")]
        Task<HttpResponseMessage> DownloadVoucherReport([Header("Authorization")] string authorization, [AliasAs("voucherId")] int voucherId);
    }
}
