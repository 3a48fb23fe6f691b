/*
 * Backs the account screen. It loads the current user and the app version for display, and exposes
 * commands that sign out, send diagnostics, open external web pages or the platform app store, and
 * open the reference finder. Each command property builds a new MvxAsyncCommand on every read.
 */
using Acr.UserDialogs;
using Syletix.Claims.Core.FwkMobile.ViewModel;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models.User;
using Syletix.Claims.Core.Infrastructure.ViewModels.Common;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;

namespace Syletix.Claims.Core.Infrastructure.ViewModels
{
    public class AccountViewModel : BaseViewModel
    {
        private readonly IUserService _userService;
        private readonly IMvxNavigationService _navigationService;
        private readonly IDiagnosticsService _diagnosticsService;

        public AccountViewModel(
            IUserService userService,
            IDiagnosticsService diagnosticsService,
            IMvxNavigationService navigationService)
        {
            _userService = userService;
            _navigationService = navigationService;
            _diagnosticsService = diagnosticsService;
        }

        public string Version { get; set; }

        /// <summary>
        /// Runs after Prepare. A missing stored user is replaced by an empty UserDto with Id 0, so
        /// bindings on User never see null.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            User = await _userService.Get();

            if (User == null)
                User = new UserDto { Id = 0 };
        }

        public override void Prepare()
        {
            var currentVersion = AppInfo.VersionString;
            var build = AppInfo.BuildString;
            // For example, version 2.1.0 with build 57 yields the localized Version label followed
            // by "2.1.0 (57)".
            Version = $"{AppResources.Version} {currentVersion} ({build})";
            // Version is a plain auto-property, so the view learns of the new value only through
            // this explicit notification.
            RaisePropertyChanged(() => Version);
        }


        public UserDto User { get; set; }

        public ICommand SignOut
            => new MvxAsyncCommand(async () =>
            {
                var confirmed = await UserDialogs.Instance.ConfirmAsync(AppResources.SignOutQuestion, AppResources.SignOut, AppResources.Yes, AppResources.No);
                if (!confirmed) return;

                // Logout runs before this view model closes and the login screen opens; a declined
                // confirmation has already returned without touching the session.
                await ResponseBuilder.ExecuteAsync<bool>(async () =>
                {
                    await _userService.Logout();
                    await _navigationService.Close(this);
                    await _navigationService.Navigate<LoginViewModel>();
                    return true;
                });
            });

        public ICommand GoToSyletixWeb
            => new MvxAsyncCommand(async () =>
            { 
               await Browser.OpenAsync("https://www.claims-company.example/");
            });

        public ICommand GoToHelp
            => new MvxAsyncCommand(async () =>
            { 
                await Browser.OpenAsync("http://help.claims-company.example/");
            });

        public ICommand ShowReferences
            => new MvxAsyncCommand(async () =>
            { 
                // Pushes the reference finder on top of the account screen.
                await _navigationService.Navigate<ReferenceFinderViewModel>();
            });

        public ICommand ContactUs
            => new MvxAsyncCommand(async () =>
            { 
               await Browser.OpenAsync("https://www.claims-company.example/contacto/");
            });

        public ICommand SearchUpdates
            => new MvxAsyncCommand(async () =>
            {
                // Android opens the store listing through the market scheme; every other platform
                // opens the App Store web address instead.
                if (DeviceInfo.Platform == DevicePlatform.Android)
                {
                    await Launcher.OpenAsync("market://details?id=com.example.claims");
                }
                else
                {
                    await Launcher.OpenAsync("https://apps.apple.com/us/app/claims/id0000000000");
                }
            });

        public ICommand SendDiagnostic
        {
            get
            {
                return new MvxAsyncCommand(async () =>
                {

                    await ResponseBuilder.ExecuteAsync(async () =>
                    {
                        await _diagnosticsService.SendDiagnostics();
                        // The orange toast shows for 3000 milliseconds and appears only after
                        // SendDiagnostics completes without throwing.
                        UserDialogs.Instance.Toast(new ToastConfig(AppResources.DiagnosticsSent).SetDuration(3000).SetBackgroundColor(Color.Orange));
                        return true;
                    });
                });
            }
        }
    }
}
