using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using Shiny;
using Shiny.Notifications;
using Syletix.Claims.Core;
using Syletix.Claims.Core.Infrastructure.Services.Implementation;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Xamarin.Essentials;

namespace Syletix.Claims.Host
{
    /// <summary>
    /// Does what the Android start does: sets the data folder and the server address, registers
    /// the platform services, starts the notifications, runs App.Initialize and the app start.
    /// </summary>
    public static class HostSetup
    {
        public static MvxNavigationService Navigation { get; private set; }

        public static string DataFolder { get; private set; }

        public static void Start(string dataFolder, string apiUrl)
        {
            // The core keeps its database (and the stand-ins their settings) in MyDocuments,
            // which .NET takes from XDG_DOCUMENTS_DIR when that folder exists.
            DataFolder = dataFolder;
            Directory.CreateDirectory(dataFolder);
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Path.GetFullPath(dataFolder));
            if (apiUrl != null)
                Preferences.Set("apiUrl", apiUrl);

            var ioc = MvxIoCProvider.Initialize();
            Navigation = new MvxNavigationService();
            ioc.RegisterSingleton<IMvxNavigationService>(Navigation);
            ioc.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
            ioc.RegisterSingleton<ILoggerFactory>(new LoggerFactory());
            ZXing.Mobile.MobileBarcodeScanner.ScannerClosed = () => Navigation.BringToFront(Navigation.Current);

            ShinyHost.Init(new SyletixShinyStartup());
            ioc.RegisterSingleton<INotificationManager>(ShinyHost.Resolve<INotificationManager>());
            ioc.RegisterSingleton<INotificationService>(() => new NotificationService(ShinyHost.Resolve<INotificationManager>()));
            ioc.RegisterSingleton<IFileManagerService>(new FileManagerService(Path.Combine(dataFolder, "files")));

            var app = new App();
            app.Initialize();
            ioc.Resolve<IMvxAppStart>().Start();
        }
    }

    /// <summary>
    /// Notifications on this machine: the Shiny stand-in prints them.
    /// </summary>
    public class NotificationService : BaseNotificationService
    {
        public NotificationService(INotificationManager notificationManager) : base(notificationManager)
        {
        }

        protected override Task BuildForSpecificPlatform(Notification notification)
        {
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Downloaded files go under the data folder.
    /// </summary>
    public class FileManagerService : BaseFileManagerService
    {
        private readonly string _folder;

        public FileManagerService(string folder)
        {
            _folder = folder;
        }

        protected override async Task<string> WriteForSpecificPlatform(string fileName, byte[] data)
        {
            Directory.CreateDirectory(_folder);
            var path = Path.Combine(_folder, fileName);
            await File.WriteAllBytesAsync(path, data);
            return path;
        }

        protected override Task<byte[]> ReadForSpecificPlatform(string filePath)
        {
            return File.ReadAllBytesAsync(filePath);
        }
    }
}
