/*
 * Hosts the work-request tabs. Prepare starts a periodic background synchronization.
 * ShowInitialViewModelsCommand opens the five state list view models and reports which tab to
 * select. The timer is static, so it outlives any single instance and is replaced whenever any
 * instance is prepared. Synchronize passes along the firstLogin flag set during welcome setup and
 * then clears it.
 */
using System;
using System.Threading;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Microsoft.Extensions.Logging;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Xamarin.Essentials;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest.List
{
    public class WorkRequestListRootViewModel : MvxNavigationViewModel
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly IWorkRequestService _workRequestService;
        private readonly ISynchronizationService _synchronizationService;
        /// <summary>
        /// Static so that a later instance's Prepare can dispose the timer started by an earlier
        /// one.
        /// </summary>
        private static Timer _syncTimer { get; set; }
        public WorkRequestListRootViewModel(ILoggerFactory loggerFactory, IMvxNavigationService navigationService, IWorkRequestService workRequestService, ISynchronizationService synchronizationService)
            : base(loggerFactory, navigationService)
        {
            _navigationService = navigationService;
            _workRequestService = workRequestService;
            _synchronizationService = synchronizationService;
        }

        public override void Prepare()
        {
            // Disposing the previous timer before creating a new one keeps repeated Prepare calls
            // from stacking up parallel sync loops.
            if (_syncTimer != null)
            {
                _syncTimer.Dispose();
            }

            // A zero due time runs the first Synchronize right away on a thread-pool thread. After
            // that it repeats every Constants.SynchronizationAppActiveInterval minutes.
            _syncTimer = new Timer(new TimerCallback(Synchronize), null, TimeSpan.FromMinutes(0), TimeSpan.FromMinutes(Constants.SynchronizationAppActiveInterval));
        }

        /// <summary>
        /// Declared async void to match the TimerCallback signature; the state argument is ignored.
        /// </summary>
        public async void Synchronize(object state = null)
        {
            await _synchronizationService.Synchronize(Preferences.Get("firstLogin", false));
            // Cleared only after Synchronize completes. If the sync throws, this line is skipped
            // and the flag stays true for the next tick.
            Preferences.Set("firstLogin", false);
        }

        public IMvxAsyncCommand<Action<int>> ShowInitialViewModelsCommand
        {
            get
            {
                return new MvxAsyncCommand<Action<int>>(async (viewCallback) =>
                {
                    // Counts are checked in tab order and the first non-empty state wins. For
                    // example, zero pending accordance and three in management gives tab 1. If
                    // every count is zero, tabIndex stays 0.
                    var tabIndex = 0;

                    if (await _workRequestService.GetPendingAccordanceCount() > 0)
                    {
                        tabIndex = 0;
                    }
                    else if (await _workRequestService.GetInManagementCount() > 0)
                    {
                        tabIndex = 1;
                    }
                    else if (await _workRequestService.GetToAuthorizeCount() > 0)
                    {
                        tabIndex = 2;
                    }
                    else if (await _workRequestService.GetFinishedCount() > 0)
                    {
                        tabIndex = 3;
                    }
                    else if (await _workRequestService.GetAllCount() > 0)
                    {
                        tabIndex = 4;
                    }

                    // All five list view models are opened in this fixed order, which matches the
                    // tab indexes chosen above.
                    await _navigationService.Navigate<WorkRequestPendingAccordanceListViewModel>();
                    await _navigationService.Navigate<WorkRequestInManagementListViewModel>();
                    await _navigationService.Navigate<WorkRequestToAuthorizeListViewModel>();
                    await _navigationService.Navigate<WorkRequestFinishedListViewModel>();
                    await _navigationService.Navigate<WorkRequestAllListViewModel>();

                    // The callback gets the index only after all five navigations finish; a null
                    // callback is skipped.
                    viewCallback?.Invoke(tabIndex);
                });
            }
        }
    }
}
