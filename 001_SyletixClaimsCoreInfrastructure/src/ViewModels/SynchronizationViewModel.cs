/*
 * Drives periodic background synchronization and shows the state of each synchronized item.
 * Prepare reads the saved connection mode and replaces a timer held in a static field shared by
 * every instance. The timer fires Synchronize at once and then every
 * Constants.SynchronizationAppActiveInterval minutes. The list loads when the view appears, and
 * again whenever a successful SyncMessage arrives through the subscription taken in the
 * constructor and released on a finishing destroy. ToggleAirplaneMode changes the "connectionMode"
 * preference after the user confirms, and it forces a sync before going offline.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Acr.UserDialogs;
using Xamarin.Essentials;
using System.Collections.ObjectModel;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Localization;
using System.Threading;
using MvvmCross.Plugin.Messenger;
using Syletix.Claims.Core.Infrastructure.Messaging;
using Syletix.Claims.Core.Infrastructure.Services.Models;

namespace Syletix.Claims.Core.Infrastructure.ViewModels
{
    public class SynchronizationViewModel : MvxViewModel
    {
        private readonly ISynchronizationService _synchronizationService;
        /// <summary>
        /// Because the field is static, calling Prepare on any instance disposes the timer that an
        /// earlier instance started.
        /// </summary>
        private static Timer _syncTimer { get; set; }
        private readonly IUserService _userService;
        private readonly MvxSubscriptionToken _token;
        private readonly IMvxMessenger _messenger;
        public bool LocationConfiguration { get; set; }
        public bool LocationPermissionGranted { get; set; }
        public ObservableCollection<SynchronizationListItem> Items { get; set; } = new ObservableCollection<SynchronizationListItem>();

        public SynchronizationViewModel(ISynchronizationService synchronizationService, IUserService userService, IMvxMessenger messenger)
        {
            _synchronizationService = synchronizationService;
            _userService = userService;
            _messenger = messenger;
            // The token is kept so that ViewDestroy can unsubscribe with it.
            _token = _messenger.Subscribe<SyncMessage>(OnSyncMessage);
        }

        public override void Prepare()
        {
            // A missing "connectionMode" preference counts as online, and any stored value other
            // than "online" means offline.
            OnlineMode = (Preferences.Get("connectionMode", null) ?? "online") == "online";
            if (_syncTimer != null)
                _syncTimer.Dispose();
            // A due time of zero runs the first sync at once on a thread-pool thread; later runs
            // follow at the configured interval in minutes.
            _syncTimer = new Timer(Synchronize, null, TimeSpan.FromMinutes(0), TimeSpan.FromMinutes(Constants.SynchronizationAppActiveInterval));
        }

        /// <summary>
        /// The void return with an object parameter matches the Timer callback shape. An unset
        /// "firstLogin" reads as false, and the flag is cleared only after the awaited sync
        /// returns, so a sync that throws leaves it set for the next tick.
        /// </summary>
        public async void Synchronize(object state = null)
        {
            await _synchronizationService.Synchronize(Preferences.Get("firstLogin", false));
            Preferences.Set("firstLogin", false);
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // The list reloads every time the view appears, not only once.
            LoadSynchronizationStateList.Execute();
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
            // Unsubscribing only when the view is finishing keeps messages arriving for a view
            // that is destroyed without finishing.
            if (viewFinishing)
            {
                _messenger.Unsubscribe<SyncMessage>(_token);
            }
        }

        void OnSyncMessage(SyncMessage message)
        {
            // A failed sync leaves the shown list as it was.
            if (message.Successfully)
            {
                LoadSynchronizationStateList.Execute();
            }
        }

        public string ButtonImage
        {
            // The image name follows OnlineMode, so it must be raised whenever OnlineMode changes,
            // as ToggleAirplaneMode does.
            get => OnlineMode ? "airplane-mode-on.png" : "airplane-mode-off.png";
        }


        public IMvxCommand ForceSynchronizationCommand => new MvxCommand(() =>
        {
            // The task is not awaited, so the command returns at once and nothing here observes
            // its result or any exception.
            _synchronizationService.Synchronize(true).ConfigureAwait(false);

        });

        public IMvxAsyncCommand LoadSynchronizationStateList => new MvxAsyncCommand(async () =>
        {
            var items = await _synchronizationService.GetList();
            // The whole collection is replaced rather than updated in place, so bindings learn of
            // it only through the RaisePropertyChanged call below. A null result shows an empty
            // list.
            Items = new ObservableCollection<SynchronizationListItem>(items ?? new List<SynchronizationListItem>());
            await RaisePropertyChanged(() => Items);
        });

        public IMvxAsyncCommand ToggleAirplaneMode => new MvxAsyncCommand(async () =>
        {
            if (OnlineMode)
            {
                if (await UserDialogs.Instance.ConfirmAsync(AppResources.GoToOfflineMode, AppResources.OfflineMode, AppResources.Yes, AppResources.No))
                {
                    // The forced sync is only started, so "offline" is saved before that sync
                    // finishes.
                    ForceSynchronizationCommand.Execute();
                    Preferences.Set("connectionMode", "offline");
                }
            }
            else
            {
                if (await UserDialogs.Instance.ConfirmAsync(AppResources.GoToOnlineMode, AppResources.OnlineMode, AppResources.Yes, AppResources.No))
                {
                    Preferences.Set("connectionMode", "online");
                }
            }

            // The flag and the button image follow the saved mode after either dialog closes, so a
            // declined switch leaves them as they were, and the change is raised for both.
            OnlineMode = (Preferences.Get("connectionMode", null) ?? "online") == "online";
            await RaisePropertyChanged(() => OnlineMode);
            await RaisePropertyChanged(() => ButtonImage);

        });

        public bool OnlineMode { get; set; }

        public IMvxAsyncCommand<SynchronizationListItem> ItemSelectedCommand => new MvxAsyncCommand<SynchronizationListItem>(async (SynchronizationListItem item) =>
        {
            // Selecting an item without error text does nothing.
            if (!string.IsNullOrEmpty(item.Errors))
                await UserDialogs.Instance.AlertAsync(new AlertConfig
                {
                    Message = item.Errors,
                    Title = "Error",
                });
        });
    }
}
