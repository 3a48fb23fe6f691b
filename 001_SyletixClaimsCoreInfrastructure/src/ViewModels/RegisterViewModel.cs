/*
 * Collects the registration fields bound from a view and checks the required ones in a fixed
 * order. It stops at the first empty or mismatched field and shows a three-second black toast
 * naming it. Prepare sets the two visibility flags that decide whether the password pair is
 * checked at all. When every check passes, SignupCommand builds a NewUserDto from the properties
 * and hands it to the user service inside ResponseBuilder.ExecuteAsync. Only a registration that
 * finishes without throwing goes on to the login screen, while GoToLoginCommand goes there
 * directly.
 */
using Acr.UserDialogs;
using Syletix.Claims.Core.FwkMobile.ViewModel;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models.User;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;

namespace Syletix.Claims.Core.Infrastructure.ViewModels
{
    public class RegisterViewModel : BaseViewModel
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly IUserService _userService;
        /// <summary>
        /// The navigation service is used by both commands; the user service only by SignupCommand.
        /// </summary>
        public RegisterViewModel(IMvxNavigationService navigationService, IUserService userService)
        {
            _navigationService = navigationService;
            _userService = userService;
        }

        public override void Prepare()
        {
            base.Prepare();
            // With ignoreCase true, string.Compare returns zero only for text that matches apart
            // from case; these two literals differ, so both flags come out true and the password
            // checks in SignupCommand run.
            ShowPassword = string.Compare("syletix", "Zenvanex", true) != 0;
            ShowEmail = string.Compare("syletix", "Zenvanex", true) != 0;
        }

        public string Username { get; set; }
        public string Password { get; set; } = string.Empty;
        public string ConfirmPassword { get; set; } = string.Empty;
        public string Names { get; set; }
        public string Lastname { get; set; }
        public string Document { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public bool ShowPassword { get; set; }
        public bool ShowEmail { get; set; }

        /// <summary>
        /// The checks run top to bottom and return at the first failure, so one tap shows at most
        /// one toast; for example, an empty Username and an empty Names report only Username. Email
        /// and Phone are not checked and are sent as entered.
        /// </summary>
        public IMvxAsyncCommand SignupCommand => new MvxAsyncCommand(async () =>
        {
            if (string.IsNullOrEmpty(Username))
            {
                UserDialogs.Instance.Toast(new ToastConfig(string.Format(AppResources.FieldEmptyError,
                 AppResources.Username)).SetDuration(3000).SetBackgroundColor(System.Drawing.Color.Black));
                return;
            }

            // Each password check also requires ShowPassword; with it false, an empty or unmatched
            // password still reaches NewUserDto.
            if (string.IsNullOrEmpty(Password) && ShowPassword)
            {
                UserDialogs.Instance.Toast(new ToastConfig(string.Format(AppResources.FieldEmptyError,
                 AppResources.Password)).SetDuration(3000).SetBackgroundColor(System.Drawing.Color.Black));
                return;
            }

            if (string.IsNullOrEmpty(ConfirmPassword) && ShowPassword)
            {
                UserDialogs.Instance.Toast(new ToastConfig(string.Format(AppResources.FieldEmptyError,
                 AppResources.ConfirmPassword)).SetDuration(3000).SetBackgroundColor(System.Drawing.Color.Black));
                return;
            }

            // This overload compares case-sensitively, so "Abc" and "abc" count as different and
            // stop the signup.
            if (string.Compare(Password, ConfirmPassword) != 0 && ShowPassword)
            {
                UserDialogs.Instance.Toast(new ToastConfig(AppResources.PasswordMustCoincideError)
                    .SetDuration(3000).SetBackgroundColor(System.Drawing.Color.Black));
                return;
            }

            if (string.IsNullOrEmpty(Names))
            {
                UserDialogs.Instance.Toast(new ToastConfig(string.Format(AppResources.FieldEmptyError,
                 AppResources.Names)).SetDuration(3000).SetBackgroundColor(System.Drawing.Color.Black));
                return;
            }

            if (string.IsNullOrEmpty(Lastname))
            {
                UserDialogs.Instance.Toast(new ToastConfig(string.Format(AppResources.FieldEmptyError,
                 AppResources.Lastname)).SetDuration(3000).SetBackgroundColor(System.Drawing.Color.Black));
                return;
            }

            if (string.IsNullOrEmpty(Document))
            {
                UserDialogs.Instance.Toast(new ToastConfig(string.Format(AppResources.FieldEmptyError,
                 AppResources.Document)).SetDuration(3000).SetBackgroundColor(System.Drawing.Color.Black));
                return;
            }

            // The lambda reports its outcome as a bool, false when Register throws and true after
            // navigation, instead of letting the exception escape.
            var result = await ResponseBuilder.ExecuteAsync(async () =>
            {
                try
                {
                    var user = new NewUserDto
                    {
                        Username = Username,
                        Password = Password,
                        Names = Names,
                        Lastname = Lastname,
                        Document = Document,
                        Email = Email,
                        Phone = Phone
                    };

                    await _userService.Register(user);

                }
                catch (Exception ex)
                {
                    UserDialogs.Instance.Toast(new ToastConfig(ex.Message)
                        .SetDuration(3000).SetBackgroundColor(System.Drawing.Color.Black));
                    return false;
                }

                // Navigation sits outside the try, so an exception thrown while navigating is not
                // caught by the handler above.
                await _navigationService.Navigate<LoginViewModel>();

                return true;
            }, true);

        });

        /// <summary>
        /// Navigates without checking or sending any of the entered fields.
        /// </summary>
        public IMvxAsyncCommand GoToLoginCommand => new MvxAsyncCommand(async () =>
        {
            await _navigationService.Navigate<LoginViewModel>();
        });
    }
}
