/*
 * Configures Shiny at startup and enables local notifications, which are handled by
 * NotificationDelegate.
 */
using Syletix.Claims.Core.Infrastructure.Notification;
using Shiny;
using Microsoft.Extensions.DependencyInjection;
using Shiny.Notifications;

namespace Syletix.Claims.Core
{
    public class SyletixShinyStartup : ShinyStartup
    {
        public override void ConfigureServices(IServiceCollection services, IPlatform platform)
        {
            // The Android options name the drawable used as the small notification icon and the
            // color resource used for its accent.
            services.UseNotifications<NotificationDelegate>(
                new AndroidOptions
                {

                    SmallIconResourceName = "ic_notification",
                    ColorResourceName = "emphasis"
                }
            );
        }
    }
}
