/*
 * Holds category strings that are matched against a notification payload's category entry.
 */
namespace Syletix.Claims.Core.Infrastructure.Notification
{
    public class NotificationCategories
    {
        public const string NewWorkRequest = "NEW_WORK_REQUEST";
    }
}
