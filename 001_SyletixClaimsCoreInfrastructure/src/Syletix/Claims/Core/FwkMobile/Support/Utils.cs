/*
 * Permission helper: checks a Xamarin.Essentials permission and asks the user only when it is not
 * already granted, returning the resulting status.
 */
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Syletix.Claims.Core.FwkMobile.Support
{
    public class Utils
    {
        public static async Task<PermissionStatus> CheckAndRequestPermissionAsync<T>(T permission)
            where T : Xamarin.Essentials.Permissions.BasePermission
        {
            var status = await permission.CheckStatusAsync();

            if (status != PermissionStatus.Granted)
            {
                status = await permission.RequestAsync();
            }

            return status;
        }
    }
}
