/*
 * Abstract base view model for a list of work requests grouped by state, with a local text search
 * over the loaded list. Prepare starts a shared sync timer on iOS and loads the current user to
 * work out create and delete rights. ViewAppeared runs LoadWorkRequests, which on iOS may first
 * switch CurrentState, then calls Filter to dispatch to one of the FilterXxx loaders. Each loader
 * replaces _allItems, sets CurrentState and Title, and assigns SearchTerm so its setter rebuilds
 * Items from _allItems. Methods that change _allItems later reassign SearchTerm the same way to
 * refresh Items; commands cover creating, opening, deleting with undo, and accordance.
 */
using Acr.UserDialogs;
using Syletix.Claims.Core.FwkMobile.ViewModel;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using Syletix.Claims.Core.Infrastructure.Services.Models.User;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using Syletix.Claims.Core.Infrastructure.ViewModels.Common;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest.List
{
    public abstract class WorkRequestBaseListViewModel : BaseViewModel, ISynchronizableViewModel
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly IUserService _userService;
        private readonly ICategoryService _categoryService;
        protected readonly IWorkRequestService _workRequestService;
        private readonly ISynchronizationService _synchronizationService;
        /// <summary>
        /// Backing field for SearchTerm; reassigning it through the property re-runs the filter
        /// without changing the text.
        /// </summary>
        private string _searchTerm;
        /// <summary>
        /// Static, so one timer is shared by every instance; Prepare disposes any existing timer
        /// before creating a new one, which keeps a single sync loop running.
        /// </summary>
        private static System.Threading.Timer _syncTimer { get; set; }

        public UserDto User { get; set; }

        public bool CanCreate { get; set; }

        public bool CanDelete { get; set; }

        /// <summary>
        /// Unfiltered list for the current state; Items is derived from it by the SearchTerm
        /// setter.
        /// </summary>
        protected IList<WorkRequestListItem> _allItems { get; set; }

        /// <summary>
        /// Items taken out by RemoveItemCommand, kept so UndoCommand can put them back; stays null
        /// until the first removal.
        /// </summary>
        private IList<WorkRequestListItem> _deletedItems { get; set; }

        public ObservableCollection<WorkRequestListItem> Items { get; set; }

        public string SearchTerm
        {
            get => _searchTerm;

            set
            {
                _searchTerm = value;
                // Before any loader has run, _allItems is null and the view gets an empty
                // collection instead of a filtered one.
                if (_allItems != null)
                {
                    if (string.IsNullOrEmpty(_searchTerm))
                    {
                        Items = new ObservableCollection<WorkRequestListItem>(_allItems);
                    }
                    else
                    {
                        // Case-insensitive substring match on asset, asset key, urgency level or
                        // category, with urgency and category skipped when empty; for example
                        // "pump" matches an item whose Asset is "Water Pump 3".
                        Items = new ObservableCollection<WorkRequestListItem>(_allItems.Where(g =>
                            g.Asset.ToLower().Contains(_searchTerm.ToLower()) ||
                            g.AssetKey.ToLower().Contains(_searchTerm.ToLower()) ||
                            (!string.IsNullOrEmpty(g.UrgencyLevel) && g.UrgencyLevel.ToLower().Contains(_searchTerm.ToLower())) ||
                            (!string.IsNullOrEmpty(g.Category) && g.Category.ToLower().Contains(_searchTerm.ToLower()))));

                    }
                }
                else
                    Items = new ObservableCollection<WorkRequestListItem>();


                // Both are raised because Items is replaced with a new collection rather than
                // edited in place.
                RaisePropertyChanged(() => SearchTerm);
                RaisePropertyChanged(() => Items);

            }
        }
        public WorkRequestStateFilter CurrentState { get; set; }

        public ObservableCollection<WorkRequestListItem> SelectedItems { get; set; } = new ObservableCollection<WorkRequestListItem>();

        public string Title { get; set; } = AppResources.PendingAccordance;

        public WorkRequestBaseListViewModel(
            IMvxNavigationService navigationService,
            IUserService userService,
            IWorkRequestService workRequestService,
            ICategoryService categoryService,
            ISynchronizationService synchronizationService)
        {
            _navigationService = navigationService;
            _userService = userService;
            _workRequestService = workRequestService;
            _categoryService = categoryService;
            _synchronizationService = synchronizationService;
        }

        public override void Prepare()
        {
            base.Prepare();

            // Runs as a fire-and-forget task so Prepare returns immediately while the timer and
            // user load continue in the background.
            _ = MvxNotifyTask.Create(async () =>
            {
                if (_syncTimer != null)
                    _syncTimer.Dispose();
                // Only iOS gets the timer; a due time of zero makes the first Synchronize run at
                // once, then every SynchronizationAppActiveInterval minutes.
                if (Xamarin.Essentials.DeviceInfo.Platform == DevicePlatform.iOS)
                    _syncTimer = new System.Threading.Timer(Synchronize, null, TimeSpan.FromMinutes(0), TimeSpan.FromMinutes(Constants.SynchronizationAppActiveInterval));

                User = await _userService.Get().ConfigureAwait(false);

                // These rights gate RemoveItemCommand and Delete below and decide whether the
                // create action is shown.
                CanCreate = User.CanCreate(OptionMenu.WorkRequest);
                CanDelete = User.CanDelete(OptionMenu.WorkRequest);

                await RaisePropertyChanged(() => User);
                await RaisePropertyChanged(() => CanCreate);
            });
        }

        /// <summary>
        /// Matches the timer callback signature, so state is ignored. The stored "firstLogin" flag
        /// (false when absent) is passed on, then cleared, so only the first sync after it is set
        /// receives true.
        /// </summary>
        public async void Synchronize(object state = null)
        {
            await _synchronizationService.Synchronize(Preferences.Get("firstLogin", false));
            Preferences.Set("firstLogin", false);

        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Passing true lets iOS pick a state that has results before loading.
            LoadWorkRequests.Execute(true);
        }

        /// <summary>
        /// Each access builds a new command; callers that pass false keep the current CurrentState.
        /// </summary>
        protected virtual IMvxAsyncCommand<bool> LoadWorkRequests
        {
            get => new MvxAsyncCommand<bool>(async checkForResults =>
            {
                await ResponseBuilder.ExecuteAsync(async () =>
                {
                    //line used sequentially in order to show only a status
                    if (Xamarin.Essentials.DeviceInfo.Platform == DevicePlatform.iOS && checkForResults)
                    {
                        // Counts are checked in a fixed priority order and only until one is
                        // nonzero: pending accordance, in management, to authorize, finished, all.
                        // For example, with 0 pending and 3 in management the state becomes
                        // InManagement; if every count is zero CurrentState is left as it was.
                        if (await _workRequestService.GetPendingAccordanceCount() > 0)
                        {
                            CurrentState = WorkRequestStateFilter.PendingAccordance;
                        }
                        else if (await _workRequestService.GetInManagementCount() > 0)
                        {
                            CurrentState = WorkRequestStateFilter.InManagement;
                        }
                        else if (await _workRequestService.GetToAuthorizeCount() > 0)
                        {
                            CurrentState = WorkRequestStateFilter.ToAuthorize;
                        }
                        else if (await _workRequestService.GetFinishedCount() > 0)
                        {
                            CurrentState = WorkRequestStateFilter.Finished;
                        }
                        else if (await _workRequestService.GetAllCount() > 0)
                        {
                            CurrentState = WorkRequestStateFilter.All;
                        }
                    }

                    // Reloads the list for whichever state is now current.
                    await Filter();

                    return true;

                }, false);
            });
        }

        public bool IsBusy { get; set; }

        /// <summary>
        /// Shows a busy indicator, forces a service sync, then reloads with false so the user's
        /// chosen state is not replaced by the count-based choice.
        /// </summary>
        public IMvxAsyncCommand ForceSynchronizationCommand
        {
            get => new MvxAsyncCommand(async () =>
            {
                IsBusy = true;
                await RaisePropertyChanged(() => IsBusy);

                await ResponseBuilder.ExecuteAsync(() =>
                {
                    return _workRequestService.Synchronize(true);
                }, false);

                await LoadWorkRequests.ExecuteAsync(false);

                IsBusy = false;
                await RaisePropertyChanged(() => IsBusy);

            });
        }

        /// <summary>
        /// Offers the five state lists plus cancel; picking one runs the matching loader, which
        /// also resets the search and title.
        /// </summary>
        public IMvxCommand ShowFiltersCommand
        {
            get => new MvxCommand(() =>
            {
                var actionSheetConfig = new ActionSheetConfig();
                // Falls back to an empty title if the resource is null.
                actionSheetConfig.Title = AppResources.WorkRequests ?? "";

                actionSheetConfig.Cancel = new ActionSheetOption(AppResources.Cancel);

                actionSheetConfig.Add(AppResources.PendingAccordance, async () => await FilterPendingAccordance());
                actionSheetConfig.Add(AppResources.InManagement, async () => await FilterInManagement());
                actionSheetConfig.Add(AppResources.FinishedPlural, async () => await FilterFinished());
                actionSheetConfig.Add(AppResources.ToAuthorize, async () => await FilterToAuthorize());
                actionSheetConfig.Add(AppResources.All, async () => await FilterAll());

                UserDialogs.Instance.ActionSheet(actionSheetConfig);
            });
        }

        /// <summary>
        /// Loads the pending-accordance list; a null result becomes an empty list so _allItems is
        /// never null after a load and the search setter can filter it.
        /// </summary>
        public async Task FilterPendingAccordance()
        {
            _allItems =
                (
                    await ResponseBuilder.ExecuteAsync(() =>
                    {
                        return _workRequestService.GetPendingAccordanceList();
                    }, false)

                )
                ?? new List<WorkRequestListItem>();

            CurrentState = WorkRequestStateFilter.PendingAccordance;
            // Assigning an empty term clears the search and rebuilds Items from the freshly loaded
            // list.
            SearchTerm = "";
            Title = AppResources.PendingAccordance;
            await RaisePropertyChanged(() => Title);
        }

        /// <summary>
        /// Same load, reset and title steps as FilterPendingAccordance, for the in-management list.
        /// </summary>
        public async Task FilterInManagement()
        {
            _allItems =
                (
                    await ResponseBuilder.ExecuteAsync(() =>
                    {
                        return _workRequestService.GetInManagementList();
                    }, false)
                )

                ?? new List<WorkRequestListItem>();

            CurrentState = WorkRequestStateFilter.InManagement;
            SearchTerm = "";
            Title = AppResources.InManagement;
            await RaisePropertyChanged(() => Title);
        }

        /// <summary>
        /// Same steps for the finished list.
        /// </summary>
        public async Task FilterFinished()
        {
            _allItems =
                (
                    await ResponseBuilder.ExecuteAsync(() =>
                    {
                        return _workRequestService.GetFinishedList();
                    }, false)
                )

                ?? new List<WorkRequestListItem>();

            CurrentState = WorkRequestStateFilter.Finished;
            SearchTerm = "";
            Title = AppResources.FinishedPlural;
            await RaisePropertyChanged(() => Title);
        }

        /// <summary>
        /// Same steps for the to-authorize list.
        /// </summary>
        public async Task FilterToAuthorize()
        {
            _allItems =
                (
                    await ResponseBuilder.ExecuteAsync(() =>
                    {
                        return _workRequestService.GetToAuthorizeList();
                    }, false)

                )
                ?? new List<WorkRequestListItem>();

            CurrentState = WorkRequestStateFilter.ToAuthorize;
            SearchTerm = "";
            Title = AppResources.ToAuthorize;
            await RaisePropertyChanged(() => Title);
        }

        /// <summary>
        /// Same steps for the list of all work requests.
        /// </summary>
        public async Task FilterAll()
        {
            _allItems =
                (
                    await ResponseBuilder.ExecuteAsync(() =>
                    {
                        return _workRequestService.GetAllList();
                    }, false)

                )
                ?? new List<WorkRequestListItem>();

            CurrentState = WorkRequestStateFilter.All;
            SearchTerm = "";
            Title = AppResources.All;
            await RaisePropertyChanged(() => Title);
        }

        /// <summary>
        /// Reloads the list for CurrentState; a value outside the five handled cases loads nothing
        /// and leaves Items as it was.
        /// </summary>
        public async Task Filter()
        {
            switch (CurrentState)
            {
                case WorkRequestStateFilter.PendingAccordance:
                    await FilterPendingAccordance();
                    break;
                case WorkRequestStateFilter.InManagement:
                    await FilterInManagement();
                    break;
                case WorkRequestStateFilter.Finished:
                    await FilterFinished();
                    break;
                case WorkRequestStateFilter.ToAuthorize:
                    await FilterToAuthorize();
                    break;
                case WorkRequestStateFilter.All:
                    await FilterAll();
                    break;
            }

        }

        /// <summary>
        /// Builds a new request by choosing a category, optionally a layout, then opening the
        /// editor.
        /// </summary>
        public IMvxAsyncCommand NewWorkRequestCommand
        {
            get => new MvxAsyncCommand(async () =>
            {
                var request = new WorkRequestDto { IsNew = true };

                var categories = await _categoryService.GetAllAsTree();
                var toContinue = true;

                // With no categories at all the request keeps a null category and creation still
                // continues.
                if (categories.Count > 0)
                {
                    // The picker is shown when there is more than one root or the single root has
                    // more than one child; a null dialog result means the user backed out, so
                    // creation stops.
                    if (categories.Count > 1 || categories[0].Children.Count > 1)
                    {
                        var result = await _navigationService.Navigate<WorkRequestCategoryViewModel, IList<CategoryDto>, DialogResultDto<CategoryDto>>(categories);
                        toContinue = result != null;
                        request.Category = result?.Result;
                    }
                    else
                    {

                        // Exactly one root with at most one child: the child is used when present,
                        // otherwise the root. For example, one root whose only child has Id 7
                        // results in GetById(7).
                        request.Category = categories[0].Children.Count > 0 ? await _categoryService.GetById(categories[0].Children[0].Id) : await _categoryService.GetById(categories[0].Id);
                        toContinue = true;
                    }

                }

                if (toContinue)
                {
                    // The layout step runs only when the user's FilterLocation system option is
                    // enabled; an empty CategoryDto is passed when no category was chosen.
                    if (User.SystemOptions.FirstOrDefault(s => s.Id == SystemParameter.FilterLocation && s.Enabled) != null)
                        request.Layout = await _navigationService.Navigate<LayoutViewModel, CategoryDto, LayoutDto>(request.Category ?? new CategoryDto());

                    // Android opens the root view model; other platforms open the single-page
                    // editor directly.
                    if (Xamarin.Essentials.DeviceInfo.Platform == DevicePlatform.Android)
                        await _navigationService.Navigate<WorkRequestRootViewModel, WorkRequestDto>(request);
                    else

                        await _navigationService.Navigate<WorkRequestViewModel, WorkRequestDto>(request);
                }

            });
        }

        /// <summary>
        /// Fetches the full request by id before navigating, using the same platform split as
        /// creation.
        /// </summary>
        public IMvxAsyncCommand<WorkRequestListItem> ItemSelectedCommand
        {
            get => new MvxAsyncCommand<WorkRequestListItem>(async item =>
            {
                var request = await ResponseBuilder.ExecuteAsync(() =>
                {
                    return _workRequestService.GetById(item.Id);
                }, false);

                if (Xamarin.Essentials.DeviceInfo.Platform == DevicePlatform.Android)
                    await _navigationService.Navigate<WorkRequestRootViewModel, WorkRequestDto>(request);
                else
                    await _navigationService.Navigate<WorkRequestViewModel, WorkRequestDto>(request);
            });
        }

        /// <summary>
        /// The index refers to Items, the filtered view, not to _allItems.
        /// </summary>
        public IMvxAsyncCommand<int> DeleteRowCommand
        {
            get => new MvxAsyncCommand<int>(async index =>
            {
                await Delete(Items[index].Id);
            });
        }

        public IMvxAsyncCommand<WorkRequestListItem> DeleteSwipedItemCommand
        {
            get => new MvxAsyncCommand<WorkRequestListItem>(async request =>
            {
                await Delete(request.Id);
            });
        }

        /// <summary>
        /// Looks up the item by id among removed items; an unknown id does nothing. A restored item
        /// goes back into _allItems, which is re-sorted newest first by CreatedDate, and the search
        /// is re-applied.
        /// </summary>
        public IMvxCommand<int> UndoCommand
        {
            get => new MvxCommand<int>(id =>
            {
                var request = _deletedItems.FirstOrDefault(x => x.Id == id);

                if (request != null)
                {
                    _deletedItems.Remove(request);
                    _allItems.Add(request);
                    _allItems = _allItems.OrderByDescending(o => o.CreatedDate).ToList();
                    SearchTerm = _searchTerm;
                }
            });
        }

        /// <summary>
        /// Moves the item from _allItems to _deletedItems when deletion is allowed, otherwise shows
        /// a three-second orange toast. The returned CanDelete tells the caller whether the removal
        /// happened, and Items is refreshed either way.
        /// </summary>
        public bool RemoveItemCommand(WorkRequestListItem request)
        {
            if (CanDelete)
            {
                if (_deletedItems == null)
                    _deletedItems = new List<WorkRequestListItem>();

                _deletedItems.Add(request);

                _allItems.Remove(request);
            }
            else
                UserDialogs.Instance.Toast(new ToastConfig(AppResources.NotHavePermission).SetDuration(3000).SetBackgroundColor(Color.Orange));

            SearchTerm = _searchTerm;
            return CanDelete;
        }

        /// <summary>
        /// Asks for confirmation only on iOS; other platforms delete straight away. The item is
        /// deleted through the service; _allItems is not changed here, so the closing SearchTerm
        /// assignment re-applies the search to the list already loaded.
        /// </summary>
        private async Task Delete(int id)
        {
            if (CanDelete)
            {

                if (!(Xamarin.Essentials.DeviceInfo.Platform == DevicePlatform.iOS) || await UserDialogs.Instance.ConfirmAsync(AppResources.DeleteMessage, AppResources.DeleteTitle, AppResources.DeleteYes, AppResources.DeleteNo))
                {
                    await ResponseBuilder.ExecuteAsync(async () =>
                    {
                        await _workRequestService.Delete(id);
                        return true;
                    }, true);
                }
            }
            else
                UserDialogs.Instance.Toast(new ToastConfig(AppResources.NotHavePermission).SetDuration(3000).SetBackgroundColor(Color.Orange));

            SearchTerm = _searchTerm;
        }

        /// <summary>
        /// Acts only on items with a closed work order; a non-null result from the accordance
        /// screen triggers a reload that keeps the current state.
        /// </summary>
        public IMvxAsyncCommand<WorkRequestListItem> SetAccordanceCommand
        {
            get => new MvxAsyncCommand<WorkRequestListItem>(async item =>
            {
                if (item.HasClosedWorkOrder)
                {
                    if (await _navigationService.Navigate<WorkRequestAccordanceViewModel, WorkRequestDto, WorkRequestDto>(await _workRequestService.GetById(item.Id)) != null)
                        await LoadWorkRequests.ExecuteAsync(false);
                }

            });
        }

    }
}
