/*
 * Declares a Refit POST that sends a DiagnosticDto as the body, with the Authorization header, and
 * returns the raw HTTP response.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Refit;

namespace Syletix.Claims.Core.Infrastructure.Services.RestInterfaces
{
    public interface IDiagnosticsRestService
    {
        [Post("/api/mobile/v2/diagnostics/upload")]
        Task<HttpResponseMessage> Upload([Header("Authorization")] string authorization, [Body] DiagnosticDto file);
    }
}
