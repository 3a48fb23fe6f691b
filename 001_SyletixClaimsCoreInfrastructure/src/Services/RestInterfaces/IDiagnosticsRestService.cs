/*
 * Declares a Refit POST that uploads a DiagnosticDto as the request body with a per-call
 * authorization header, returning the raw HTTP response for the caller to inspect.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Refit;

namespace Syletix.Claims.Core.Infrastructure.Services.RestInterfaces
{
    [Headers(HttpConstants.HAuthorizationToken)]
    public interface IDiagnosticsRestService
    {
        [Post(HttpConstants.EDiagnosticsUpload)]
        Task<HttpResponseMessage> Upload([Header(HttpConstants.AuthorizationHeader)] string authorization,
             [Body] DiagnosticDto file);
    }
}
