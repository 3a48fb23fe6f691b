/*
 * Handles the welcome step of setup. Its GoToNextStep command runs inside
 * ResponseBuilder.ExecuteAsync. It first updates the login configuration through the user service,
 * then records two preference flags, and finally navigates to the login screen.
 */
using System.Windows.Input;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.FwkMobile.ViewModel;
using MvvmCross.Commands;
using Xamarin.Essentials;
using MvvmCross.Navigation;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.Setup
{
    public class WelcomeViewModel : BaseViewModel
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly IUserService _userService;

        public WelcomeViewModel(IMvxNavigationService navigationService, IUserService userService)
        {
            _navigationService = navigationService;
            _userService = userService;
        }

        public override Task Initialize()
        {
            return base.Initialize();
        }

        public ICommand GoToNextStep
        {
            get
            {
                // A new command instance is built on every read of this property.
                return new MvxAsyncCommand(async () =>
                {
                    await ResponseBuilder.ExecuteAsync(async () =>
                    {
                        await _userService.UpdateLoginConfiguration();
                        // Both flags are written only after UpdateLoginConfiguration completes. If
                        // that call throws, neither flag is set and navigation does not happen.
                        // firstLogin is later read and cleared by
                        // WorkRequestListRootViewModel.Synchronize.
                        Preferences.Set("configured", true);
                        Preferences.Set("firstLogin", true);
                        await _navigationService.Navigate<LoginViewModel>();
                        return true;
                    }, true);
                });
            }
        }
    }
}
