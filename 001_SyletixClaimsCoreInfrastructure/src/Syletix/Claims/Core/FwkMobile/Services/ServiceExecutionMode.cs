/*
 * Three modes a service call can run in: query, synchronization, command.
 */
namespace Syletix.Claims.Core.FwkMobile.Services
{
    public enum ServiceExecutionMode
    {
        Query,
        Synchronization,
        Command,
    }
}
