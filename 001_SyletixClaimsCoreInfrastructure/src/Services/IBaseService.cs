/*
 * Common service contract: a sync run with a force flag and optional CurrentlySyncing argument,
 * last sync date and error, token retrieval, compatibility check and current user id.
 */
using System;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models;

namespace Syletix.Claims.Core.Infrastructure.Services
{
    public interface IBaseService
    {
        Task<bool> Synchronize(bool forceSync, CurrentlySyncing currentlySyncing = null);

        DateTime GetLastSynchronizationDate();

        string GetLastError();

        Task<string> GetToken(string username = null, string password = null);

        Task<bool> IsCompatible();

        int GetCurrentUserId();
    }
}
