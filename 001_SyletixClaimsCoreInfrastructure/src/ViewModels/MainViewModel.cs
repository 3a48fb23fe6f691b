/*
 * Acts as the tab host for the main screen. SetupTabs opens the home, synchronization and account
 * tabs together, and separate commands navigate to each tab. The home tab depends on the platform:
 * a work request root list on Android and the pending accordance list elsewhere.
 */
using Syletix.Claims.Core.FwkMobile.ViewModel;
using Syletix.Claims.Core.Infrastructure.ViewModels.Common;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Syletix.Claims.Core.Infrastructure.ViewModels
{
    public class MainViewModel : BaseViewModel
    {
        private readonly IMvxNavigationService _navigationService;

        public string Url { get; set; }

        public MainViewModel(IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public IMvxAsyncCommand NavigateToHomeCommand => new MvxAsyncCommand(async () =>
        {
            // Android gets the root list view model; iOS and every other platform get the pending
            // accordance list directly.
            if (DeviceInfo.Platform == DevicePlatform.Android)
                await _navigationService.Navigate<Infrastructure.ViewModels.WorkRequest.List.WorkRequestListRootViewModel>();
            else
                await _navigationService.Navigate<Infrastructure.ViewModels.WorkRequest.List.WorkRequestPendingAccordanceListViewModel>();
        });

        public IMvxAsyncCommand NavigateToSyncronizationCommand => new MvxAsyncCommand(async () =>
        {
            await _navigationService.Navigate<SynchronizationViewModel>();
        });

        public IMvxAsyncCommand NavigateToAccountCommand => new MvxAsyncCommand(async () =>
        {
            await _navigationService.Navigate<AccountViewModel>();
        });

        public IMvxAsyncCommand SetupTabs => new MvxAsyncCommand(async () =>
        {
            // All three navigations start at once, and the command completes only when every one
            // has finished. The home entry picks its view model type with the same platform rule
            // as NavigateToHomeCommand.
            await Task.WhenAll(
                DeviceInfo.Platform == DevicePlatform.Android ? _navigationService.Navigate(typeof(Infrastructure.ViewModels.WorkRequest.List.WorkRequestListRootViewModel)) : _navigationService.Navigate(typeof(Infrastructure.ViewModels.WorkRequest.List.WorkRequestPendingAccordanceListViewModel)),
                _navigationService.Navigate<SynchronizationViewModel>(),
                _navigationService.Navigate<AccountViewModel>()
                );
        });
    }
}
