/*
 * Sends a Shiny notification and cancels one by int id, both asynchronously.
 */
using System.Threading.Tasks;
using Shiny.Notifications;

namespace Syletix.Claims.Core.Infrastructure.Services.Interfaces
{
    public interface INotificationService
    {
        Task Send(Shiny.Notifications.Notification notification);

        Task Cancel(int id);
    }

}
