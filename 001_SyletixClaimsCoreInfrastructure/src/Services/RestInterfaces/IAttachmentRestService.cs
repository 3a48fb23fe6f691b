/*
 * Declares a Refit GET that downloads one attachment by id, passing the caller's authorization
 * value as a header and returning the raw response.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Refit;

namespace Syletix.Claims.Core.Infrastructure.Services.RestInterfaces
{
    [Headers(HttpConstants.HAuthorizationToken)]
    public interface IAttachmentRestService
    {
        [Get(HttpConstants.EAttachmentsDownload)]
        Task<HttpResponseMessage> Download([Header(HttpConstants.AuthorizationHeader)] string authorization, [AliasAs("attachmentId")] int attachmentId);
    }


}
