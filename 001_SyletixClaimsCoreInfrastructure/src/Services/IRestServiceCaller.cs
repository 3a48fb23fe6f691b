/*
 * Builds typed REST clients, with optional timeout, and reports the API URL.
 */
namespace Syletix.Claims.Core.Infrastructure.Services
{
    public interface IRestServiceCaller
    {
        T BuildRestClientService<T>(int? timeout = null);

        string GetApiURL();
    }
}
