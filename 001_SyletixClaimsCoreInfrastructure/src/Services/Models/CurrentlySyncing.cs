namespace Syletix.Claims.Core.Infrastructure.Services.Models
{
    /// <summary>
    /// Progress of a running synchronization; no caller fills it yet.
    /// </summary>
    public class CurrentlySyncing
    {
    }
}
