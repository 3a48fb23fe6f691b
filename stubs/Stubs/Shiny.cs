// Stand-in for Shiny 2 notifications (not served here): only the members the core calls, a
// notification manager that keeps channels and records (and prints) what is sent, and ShinyHost,
// which runs a ShinyStartup in place of AndroidShinyHost.Init.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Shiny.Notifications;

namespace Shiny
{
    /// <summary>The platform a startup runs on; nothing of it is used here.</summary>
    public interface IPlatform
    {
    }

    public sealed class ConsolePlatform : IPlatform
    {
    }

    public abstract class ShinyStartup
    {
        public abstract void ConfigureServices(IServiceCollection services, IPlatform platform);
    }

    /// <summary>Host hook: runs a startup's ConfigureServices and keeps the services it registers.</summary>
    public static class ShinyHost
    {
        public static IServiceProvider ServiceProvider { get; private set; }

        /// <summary>Builds the services anew (a later call replaces the earlier ones).</summary>
        public static void Init(ShinyStartup startup, IPlatform platform = null)
        {
            var services = new ServiceCollection();
            startup.ConfigureServices(services, platform ?? new ConsolePlatform());
            var previous = ServiceProvider;
            ServiceProvider = services.BuildServiceProvider();
            (previous as IDisposable)?.Dispose();
        }

        /// <summary>The registered service, or null when none is.</summary>
        public static T Resolve<T>()
            => ServiceProvider == null
                ? throw new InvalidOperationException("ShinyHost.Init has not been called")
                : ServiceProvider.GetService<T>();
    }

    public static class ShinyNotificationsServiceCollectionExtensions
    {
        /// <summary>Registers the delegate, the options and the notification manager, as singletons.</summary>
        public static void UseNotifications<TDelegate>(this IServiceCollection services, AndroidOptions androidOptions = null)
            where TDelegate : class, INotificationDelegate
        {
            services.AddSingleton(androidOptions ?? new AndroidOptions());
            services.AddSingleton<INotificationDelegate, TDelegate>();
            services.TryAddSingleton<INotificationManager, NotificationManager>();
        }
    }
}

namespace Shiny.Notifications
{
    public class AndroidOptions
    {
        public string SmallIconResourceName { get; set; }
        public string ColorResourceName { get; set; }
    }

    public class Notification
    {
        /// <summary>0 until sent; the manager then gives it the next number.</summary>
        public int Id { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public IDictionary<string, string> Payload { get; set; } = new Dictionary<string, string>();
        public string Channel { get; set; }
    }

    public class NotificationResponse
    {
        public NotificationResponse(Notification notification, string actionIdentifier = null, string text = null)
        {
            Notification = notification;
            ActionIdentifier = actionIdentifier;
            Text = text;
        }

        public Notification Notification { get; }
        public string ActionIdentifier { get; }
        public string Text { get; }
    }

    public interface INotificationDelegate
    {
        /// <summary>The user tapped the notification.</summary>
        Task OnEntry(NotificationResponse response);

        Task OnReceived(Notification notification);
    }

    public enum ChannelImportance
    {
        Low,
        Normal,
        High,
        Critical
    }

    public enum ChannelSound
    {
        None,
        Default,
        High,
        Custom
    }

    public class Channel
    {
        public string Identifier { get; set; }
        public string Description { get; set; }
        public ChannelImportance Importance { get; set; } = ChannelImportance.Normal;
        public ChannelSound Sound { get; set; } = ChannelSound.Default;
    }

    public interface INotificationManager
    {
        /// <summary>Null when no channel has that identifier.</summary>
        Task<Channel> GetChannel(string identifier);
        Task AddChannel(Channel channel);
        Task Send(Notification notification);
        Task Cancel(int id);
    }

    /// <summary>
    /// Keeps channels and records what is sent (Sent) or cancelled (Cancelled), printing each to
    /// the console. Sending on a channel that was not added fails.
    /// </summary>
    public class NotificationManager : INotificationManager
    {
        private readonly object _lock = new object();
        private readonly List<Channel> _channels = new List<Channel>();
        private int _lastId;

        public IList<Notification> Sent { get; } = new List<Notification>();
        public IList<int> Cancelled { get; } = new List<int>();

        public IReadOnlyList<Channel> Channels
        {
            get
            {
                lock (_lock)
                    return _channels.ToArray();
            }
        }

        public Task<Channel> GetChannel(string identifier)
        {
            lock (_lock)
                return Task.FromResult(_channels.FirstOrDefault(c => c.Identifier == identifier));
        }

        /// <summary>Adds the channel, or replaces the one with the same identifier.</summary>
        public Task AddChannel(Channel channel)
        {
            if (string.IsNullOrWhiteSpace(channel?.Identifier))
                throw new ArgumentException("A channel needs an identifier", nameof(channel));
            lock (_lock)
            {
                _channels.RemoveAll(c => c.Identifier == channel.Identifier);
                _channels.Add(channel);
            }
            return Task.CompletedTask;
        }

        public Task Send(Notification notification)
        {
            if (notification == null)
                throw new ArgumentNullException(nameof(notification));
            lock (_lock)
            {
                if (notification.Channel != null && _channels.All(c => c.Identifier != notification.Channel))
                    throw new InvalidOperationException($"No notification channel '{notification.Channel}' was added");
                if (notification.Id == 0)
                    notification.Id = ++_lastId;
                else
                    _lastId = Math.Max(_lastId, notification.Id);
                Sent.Add(notification);
            }

            var payload = notification.Payload == null || notification.Payload.Count == 0
                ? ""
                : " {" + string.Join(", ", notification.Payload.Select(p => $"{p.Key}={p.Value}")) + "}";
            Console.WriteLine($"[notification #{notification.Id}] {notification.Title}: {notification.Message}{payload}");
            return Task.CompletedTask;
        }

        public Task Cancel(int id)
        {
            lock (_lock)
                Cancelled.Add(id);
            Console.WriteLine($"[notification #{id}] cancelled");
            return Task.CompletedTask;
        }
    }
}
