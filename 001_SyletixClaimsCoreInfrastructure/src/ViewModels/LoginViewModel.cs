/*
 * Drives the login screen. Initialize works out whether registration is offered and whether a
 * password applies. The Login command validates the fields, authenticates through IUserService,
 * opens the main screen on success, and maps each failure type to a localized toast.
 */
using System;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Sockets;
using Acr.UserDialogs;
using Syletix.Claims.Core.FwkMobile.ViewModel;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Services.Exceptions;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Syletix.Claims.Core.Infrastructure.ViewModels
{
    public class LoginViewModel : BaseViewModel
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly IUserService _userService;
        public string Username { get; set; }
        public string Password { get; set; } = string.Empty;
        public bool ShowPassword { get; set; } = true;
        public bool ShowRegisterUser { get; set; }

        public LoginViewModel(IMvxNavigationService navigationService, IUserService userService)
        {
            _navigationService = navigationService;
            _userService = userService;
        }

        public override async Task Initialize()
        {
            // Only the RegisterUser flag of the returned configuration is used, and it decides
            // whether the registration option is shown.
            ShowRegisterUser = (await _userService.GetLoginConfiguration()).RegisterUser;

            // The password is hidden only when the enterprise code matches one of two codes,
            // compared case-insensitively. Since EnterpriseCode is a constant, the outcome is
            // fixed for each build.
            ShowPassword = string.Compare(Constants.EnterpriseCode, "DalvoVel", StringComparison.OrdinalIgnoreCase) != 0
                           && string.Compare(Constants.EnterpriseCode, "Zenvanex", StringComparison.OrdinalIgnoreCase) != 0;

            // These are plain auto-properties, so one bulk notification refreshes every binding
            // after both values are set.
            await this.RaiseAllPropertiesChanged();
        }

        public IMvxAsyncCommand Login
            => new MvxAsyncCommand(async () =>
            {
                if (string.IsNullOrEmpty(Username))
                {
                    UserDialogs.Instance.Toast(new ToastConfig(string.Format(AppResources.FieldEmptyError, AppResources.Username)).SetDuration(3000)
                        .SetBackgroundColor(System.Drawing.Color.Black));
                    return;
                }

                // An empty password is accepted when the field is hidden. Password starts as an
                // empty string rather than null.
                if (string.IsNullOrEmpty(Password) && ShowPassword)
                {
                    UserDialogs.Instance.Toast(new ToastConfig(string.Format(AppResources.FieldEmptyError, AppResources.Password)).SetDuration(3000)
                        .SetBackgroundColor(System.Drawing.Color.Black));
                    return;
                }

                try
                {
                    // The loading dialog is disposed as soon as Login returns or throws, before
                    // navigation starts.
                    using (UserDialogs.Instance.Loading(AppResources.Loading))
                    {
                        await _userService.Login(Username, Password);
                    }
                    await _navigationService.Navigate<MainViewModel>();
                }
                catch (InvalidGrantException)
                {
                    // Rejected credentials raise InvalidGrantException and get a specific message
                    // instead of the generic error.
                    UserDialogs.Instance.Toast(new ToastConfig(AppResources.UsernameOrPasswordError).SetDuration(3000)
                        .SetBackgroundColor(System.Drawing.Color.Black));
                }
                catch (HttpRequestException)
                {
                    // HttpRequestException covers failures to reach or talk to the host.
                    UserDialogs.Instance.Toast(new ToastConfig(AppResources.HostError).SetDuration(3000)
                        .SetBackgroundColor(System.Drawing.Color.Black));
                }
                catch (TaskCanceledException e)
                {
                    // A cancellation whose inner SocketException reports TimedOut is shown as a
                    // server timeout; any other cancellation shows the generic message with its
                    // text.
                    if (e.InnerException is SocketException socketException && socketException.SocketErrorCode == SocketError.TimedOut)
                    {
                        UserDialogs.Instance.Toast(new ToastConfig(AppResources.ServerTimedOut).SetDuration(3000)
                            .SetBackgroundColor(System.Drawing.Color.Black));
                    }
                    else
                    {
                        UserDialogs.Instance.Toast(new ToastConfig(string.Format(AppResources.UnexpectedError, e.Message)).SetDuration(3000).SetBackgroundColor(System.Drawing.Color.Black));
                    }
                }
                catch (Exception e)
                {
                    // This catch-all has to stay after the specific handlers; it places the
                    // exception message inside the localized error template.
                    UserDialogs.Instance.Toast(new ToastConfig(string.Format(AppResources.UnexpectedError, e.Message)).SetDuration(3000)
                        .SetBackgroundColor(System.Drawing.Color.Black));
                }
                finally
                {
                    try
                    {
                        // HideLoading is called again as a second guard, and any exception it
                        // raises is swallowed so the command still completes.
                        UserDialogs.Instance.HideLoading();
                    }
                    catch (Exception)
                    {
                        //quedo colgada la pantalla de login
                        //bandaid de visual studio, si vuelvo a ejecutar el login no aparece
                    }
                }
            });

        public IMvxAsyncCommand GoToRegisterCommand
            => new MvxAsyncCommand(async () =>
            {
                await _navigationService.Navigate<RegisterViewModel>();
            });
    }
}
