/*
 * Declares a Refit GET that downloads a voucher report by id, with a per-call authorization
 * header, returning the raw response.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Refit;

namespace Syletix.Claims.Core.Infrastructure.Services.RestInterfaces
{
    [Headers(HttpConstants.HAuthorizationToken)]
    public interface IVoucherRestService
    {
        [Get(HttpConstants.EVouchersDownloadVoucherReport)]
        Task<HttpResponseMessage> DownloadVoucherReport([Header(HttpConstants.AuthorizationHeader)] string authorization, [AliasAs("voucherId")] int voucherId);
    }


}
