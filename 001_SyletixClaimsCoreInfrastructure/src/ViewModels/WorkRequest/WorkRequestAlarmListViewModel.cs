/*
 * Shows and edits the alarms of one work request. Prepare copies the request's Alarms into Items,
 * and the commands work on that copy. They open WorkRequestAlarmViewModel to add or edit an alarm,
 * remove an alarm by position and restore it by Id. After each change the request's Alarms is
 * replaced with a new list built from Items, so the request passed to Prepare carries the edited
 * set. Every command reads the request stored by Prepare, so Prepare must run first. Adding and
 * editing act only when the request's CanEdit is true.
 */
using MvvmCross.Commands;
using Syletix.Claims.Core.FwkMobile.ViewModel;
using MvvmCross.Navigation;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Essentials;
using Acr.UserDialogs;
using Syletix.Claims.Core.Infrastructure.Localization;
using System.Collections.Generic;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest
{
    public class WorkRequestAlarmListViewModel : BaseViewModel<WorkRequestDto>
    {
        private readonly IMvxNavigationService _navigationService;
        private WorkRequestDto _workRequest;

        /// <summary>
        /// Alarms taken out by RemoveItemCommand, kept so UndoCommand can put them back; the list
        /// is created on the first removal.
        /// </summary>
        private IList<WorkRequestAlarmDto> _deletedItems { get; set; }

        public ObservableCollection<WorkRequestAlarmDto> Items { get; set; }
        public bool CanEdit { get; set; }

        public WorkRequestAlarmListViewModel(IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public override void Prepare(WorkRequestDto parameter)
        {
            _workRequest = parameter;
            CanEdit = _workRequest.CanEdit;
            if (_workRequest.Alarms == null)
            {
                Items = new ObservableCollection<WorkRequestAlarmDto>();
            }
            else
            {
                Items = new ObservableCollection<WorkRequestAlarmDto>(_workRequest.Alarms);
            }

            foreach (var item in Items)
            {
                // Each item's CanBeSwiped follows the request's CanEdit flag.
                item.CanBeSwiped = CanEdit;
            }

            RaiseAllPropertiesChanged();
        }

        #region Commands

        public IMvxAsyncCommand<WorkRequestAlarmDto> ItemSelectedCommand => new MvxAsyncCommand<WorkRequestAlarmDto>(async item =>
        {
            if (_workRequest.CanEdit)
            {
                // The alarm screen gets this same alarm object, writes the saved values into it
                // and returns it; a null result means it was closed without saving.
                if (await _navigationService.Navigate<WorkRequestAlarmViewModel, WorkRequestAddAlarmDto, WorkRequestAlarmDto>(new WorkRequestAddAlarmDto { Alarms = _workRequest.Alarms, Alarm = item }) != null)
                {
                    // The alarm was changed in place, so a new collection is built from the same
                    // items to make bound views redraw.
                    Items = new ObservableCollection<WorkRequestAlarmDto>(Items);

                    // Clear empties the old list object itself, so any other reference to it also
                    // sees it empty; the request then gets a new list copied from Items.
                    _workRequest.Alarms.Clear();
                    _workRequest.Alarms = Items.ToList();
                    await RaisePropertyChanged(() => Items);
                }

            }
        });

        public IMvxAsyncCommand Close => new MvxAsyncCommand(async () => await _navigationService.Close(this));

        public IMvxAsyncCommand NewAlarmCommand => new MvxAsyncCommand(async () =>
        {
            if (_workRequest.CanEdit)
            {
                // Passing the current Alarms lets the alarm screen number the new alarm one past
                // their count.
                var newAlarm = await _navigationService.Navigate<WorkRequestAlarmViewModel, WorkRequestAddAlarmDto, WorkRequestAlarmDto>(new WorkRequestAddAlarmDto { Alarms = _workRequest.Alarms });
                if (newAlarm != null)
                {
                    Items.Add(newAlarm);

                    _workRequest.Alarms.Clear();
                    _workRequest.Alarms = Items.ToList();
                    await RaisePropertyChanged(() => Items);
                }
            }
        });

        public IMvxAsyncCommand<int> RemoveItemCommand => new MvxAsyncCommand<int>(async index =>
        {
            // One action serves both platform branches: store the alarm for undo, drop it from
            // Items, then copy Items back into the request.
            var deleteAction = new System.Action(() =>
            {
                if (_deletedItems == null)
                {
                    _deletedItems = new List<WorkRequestAlarmDto>();
                }

                _deletedItems.Add(Items[index]);

                Items.RemoveAt(index);
                _workRequest.Alarms = Items.ToList();
                RaisePropertyChanged(() => Items);
            });

            // Only iOS asks for confirmation before deleting; other platforms delete at once.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                if (await UserDialogs.Instance.ConfirmAsync(AppResources.DeleteMessage, AppResources.DeleteTitle, AppResources.DeleteYes, AppResources.DeleteNo))
                {
                    deleteAction();
                }
            }
            else
            {
                deleteAction();
            }
        });

        public IMvxCommand<int> UndoCommand => new MvxCommand<int>((id) =>
        {
            // First throws when no stored alarm has this Id. The restored alarm is appended at the
            // end of Items, not put back at its old position.
            var alarm = _deletedItems.First(x => x.Id == id);
            _deletedItems.Remove(alarm);
            Items.Add(alarm);
            _workRequest.Alarms = Items.ToList();
            RaisePropertyChanged(() => Items);
        });

        #endregion

    }
}
