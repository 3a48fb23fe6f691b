/*
 * Declares a Refit GET that downloads an attachment by id and returns the raw HTTP response.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Refit;

namespace Syletix.Claims.Core.Infrastructure.Services.RestInterfaces
{
    public interface IAttachmentRestService
    {
        /// <summary>
        /// The trailing false is a fixed route segment, not a parameter.
        /// </summary>
        [Get("/api/attachment/get-file/{attachmentId}/false")]
        Task<HttpResponseMessage> Download([Header("Authorization")] string authorization, [AliasAs("attachmentId")] int attachmentId);
    }
}
