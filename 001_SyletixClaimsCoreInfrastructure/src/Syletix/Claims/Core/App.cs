/*
 * Configures the MvvmCross application at startup. Initialize registers the dialog, text and
 * convention-based services in the IoC container, creates the local database tables, and then
 * hands control to the custom AppStart, which picks the first screen.
 */
using Acr.UserDialogs;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Repository;
using Syletix.Claims.Core.Infrastructure.ViewModels;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Localization;
using MvvmCross.Plugin.ResxLocalization;
using MvvmCross.ViewModels;
using System;

namespace Syletix.Claims.Core
{
    [MvvmCross.Preserve(AllMembers = true)]
    public class App : MvxApplication
    {
        public override void Initialize()
        {
            base.Initialize();
            Console.WriteLine("Initializing application...");
            // Registration runs before the database is touched and before the custom app start is
            // registered.
            RegisterTypes();

            var dataBase = new DatabaseContext();
            dataBase.CreateTables();

            RegisterCustomAppStart<AppStart>();
        }

        public void RegisterTypes()
        {
            Mvx.IoCProvider.RegisterSingleton<IUserDialogs>(() => UserDialogs.Instance);
            Mvx.IoCProvider.RegisterSingleton<IMvxTextProvider>(() => new MvxResxTextProvider(AppResources.ResourceManager));
            // Every creatable type whose name ends in Repository is registered under each
            // interface it implements and is built once, on first resolve; the next call does the
            // same for types ending in Service.
            CreatableTypes()
                .EndingWith("Repository")
                .AsInterfaces()
                .RegisterAsLazySingleton();

            CreatableTypes()
               .EndingWith("Service")
               .AsInterfaces()
               .RegisterAsLazySingleton();

            Mvx.IoCProvider.RegisterType<IMvxAppStart, MvxAppStart>();
        }
    }
}
