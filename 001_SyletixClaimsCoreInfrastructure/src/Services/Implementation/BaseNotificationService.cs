/*
 * Sends local notifications through Shiny's notification manager on one shared channel, and lets
 * each platform subclass adjust a notification before it goes out. Send first makes sure the
 * general channel exists, creating it with critical importance and high sound the first time. It
 * then assigns the notification to that channel, calls BuildForSpecificPlatform and sends.
 */
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Microsoft.Extensions.Logging;
using Shiny.Notifications;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Syletix.Claims.Core.Infrastructure.Services.Implementation
{
	public abstract class BaseNotificationService : INotificationService
	{
		private readonly INotificationManager _notificationManager;

		protected abstract Task BuildForSpecificPlatform(Shiny.Notifications.Notification notification);

		public BaseNotificationService(INotificationManager notificationManager)
		{
			_notificationManager = notificationManager;
		}

		public async Task Send(Shiny.Notifications.Notification notification)
		{
			//Por alguna razon, en algunos dispositivos con Android 7.1, shiny falla al crear el canal de notificacion y se bloquea,
			//por eso se pregunta por la version del S.O.
			if (DeviceInfo.Platform == DevicePlatform.iOS ||
			(DeviceInfo.Platform == DevicePlatform.Android && DeviceInfo.Version.Major > 7))
			{
				var channel = await _notificationManager.GetChannel("syletix® General");
				if (channel == null)
				{
					await _notificationManager.AddChannel(new Channel()
					{
						Identifier = "syletix® General",
						Description = "syletix® notifications",
						Importance = ChannelImportance.Critical,
						Sound = ChannelSound.High
					});
				}

				notification.Channel = "syletix® General";
				await BuildForSpecificPlatform(notification);

				await _notificationManager.Send(notification);

			}
		}

		public async Task Cancel(int id)
		{
			await _notificationManager.Cancel(id);
		}
	}
}
