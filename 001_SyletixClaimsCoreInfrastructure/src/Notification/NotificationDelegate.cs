/*
 * Handles taps on tray notifications: when the payload category marks a new work request, it loads
 * that request by the payload id and opens a view model chosen by platform. The navigation service
 * is resolved once at construction, and the work request service is resolved on each tap. Received
 * notifications trigger nothing.
 */
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest;
using MvvmCross;
using MvvmCross.Navigation;
using Shiny.Notifications;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Syletix.Claims.Core.Infrastructure.Notification
{
    public class NotificationDelegate : INotificationDelegate
    {
        private readonly IMvxNavigationService _navigationService;

        public NotificationDelegate()
        {
            // The container must already hold a navigation service when this delegate is built, or
            // Resolve throws.
            _navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
        }

        /// <summary>
        /// Se le hace entry cuando se da click sobre la notificación en la bandja
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public async Task OnEntry(NotificationResponse response)
        {
            // Payloads with any other category fall through and nothing happens.
            if (response.Notification.Payload["category"] == NotificationCategories.NewWorkRequest)
            {
                var workRequestService = Mvx.IoCProvider.Resolve<IWorkRequestService>();
                // The id entry must parse as an int: "42" loads request 42, while a non-numeric id
                // makes int.Parse throw.
                var workRequest = await workRequestService.GetById(int.Parse(response.Notification.Payload["id"]));

                // Android opens the root view model and iOS opens the single view model; other
                // platforms navigate nowhere.
                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    await _navigationService.Navigate<WorkRequestRootViewModel, Services.Models.WorkRequest.WorkRequestDto>(workRequest);
                }
                else if (DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    await _navigationService.Navigate<WorkRequestViewModel, Services.Models.WorkRequest.WorkRequestDto>(workRequest);
                }
            }
        }

        public async Task OnReceived(Shiny.Notifications.Notification notification)
        {
            // Returns an already completed task.
            await Task.FromResult(0);
        }
    }
}
