/*
 * Service with one extra operation, sending diagnostics, beyond the sync contract.
 */
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.Services.Interfaces
{
    public interface IDiagnosticsService : IBaseService
    {
        Task SendDiagnostics();
    }
}
