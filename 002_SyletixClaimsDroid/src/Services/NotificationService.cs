using Syletix.Claims.Core.Infrastructure.Services.Implementation;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Droid.Views;
using Shiny.Notifications;
using System.Threading.Tasks;

namespace Syletix.Claims.Droid.Services
{
    public class NotificationService : BaseNotificationService
    {
        public NotificationService(INotificationManager notificationManager) : base(notificationManager)
        {
        }

        /// <summary>
        /// A tap brings the existing MainView forward (ClearTop|SingleTop) instead of stacking a
        /// new copy. Big-text style lets long messages expand.
        /// </summary>
        protected async override Task BuildForSpecificPlatform(Notification notification)
        {
            notification.Android.LaunchActivityFlags = AndroidActivityFlags.ClearTop | AndroidActivityFlags.SingleTop;
            notification.Android.LaunchActivityType = typeof(MainView);
            notification.Android.UseBigTextStyle = true;

            await Task.FromResult(0);
        }
    }
}
