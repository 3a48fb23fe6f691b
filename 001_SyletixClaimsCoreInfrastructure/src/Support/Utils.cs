/*
 * Reports online only when the device has internet access and the connectionMode preference,
 * defaulting to online, says online.
 */
using Xamarin.Essentials;

namespace Syletix.Claims.Core.Infrastructure.Support
{
    public class Utils
    {
        public static bool HasInternetConnection()
        {
            return Connectivity.NetworkAccess == NetworkAccess.Internet && (Preferences.Get("connectionMode", "online") ?? "online") == "online";
        }
    }
}
