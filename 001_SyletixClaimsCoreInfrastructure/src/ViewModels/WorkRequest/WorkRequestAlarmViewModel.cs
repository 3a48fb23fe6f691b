/*
 * Edit form for one alarm, opened by the alarm list with the request's current alarms and, when
 * editing, the alarm to change. Prepare copies that alarm's values into the string properties
 * bound to the form, or creates a new alarm numbered one past the current count. SaveCommand
 * checks the input, writes it back into the same alarm object and closes with that alarm as the
 * result. Close returns no result, which the list reads as a cancel.
 */
using Acr.UserDialogs;
using Syletix.Claims.Core.Infrastructure.Localization;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Syletix.Claims.Core.FwkMobile.ViewModel;
using System;
using System.Collections.Generic;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest
{
    public class WorkRequestAlarmViewModel : BaseViewModel<WorkRequestAddAlarmDto, WorkRequestAlarmDto>
    {
        private readonly IMvxNavigationService _navigationService;
        /// <summary>
        /// For an existing alarm this is the caller's own object, so saving changes it in place.
        /// </summary>
        private WorkRequestAlarmDto _alarm;
        private IList<WorkRequestAlarmDto> _alarms;

        public string User { get; set; }
        /// <summary>
        /// Held as text for the form; SaveCommand parses it back to an int.
        /// </summary>
        public string Number { get; set; }
        public string Phone { get; set; }
        public string Characteristic { get; set; }

        public WorkRequestAlarmViewModel(IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public override void Prepare(WorkRequestAddAlarmDto parameter)
        {
            _alarm = parameter.Alarm;
            _alarms = parameter.Alarms;

            if (_alarm != null)
            {
                User = _alarm.User;
                Number = _alarm.Number.ToString();
                Phone = _alarm.Phone;
                Characteristic = _alarm.Characteristic;
            }
            else
            {
                // A new alarm takes the next number after the existing ones; for example, 3 alarms
                // give Number 4.
                _alarm = new WorkRequestAlarmDto { Number = _alarms.Count + 1 };
                Number = _alarm.Number.ToString();
            }

            RaiseAllPropertiesChanged();
        }

        #region Commands

        public IMvxAsyncCommand SaveCommand => new MvxAsyncCommand(async () =>
        {
            // Number must be a whole number and User filled; the first that is not shows an alert
            // and nothing is saved.
            if (!int.TryParse(Number, out var number))
            {
                await UserDialogs.Instance.AlertAsync(string.Format(AppResources.FieldEmptyError, AppResources.UserNumber));
                return;
            }

            if (string.IsNullOrEmpty(User))
            {
                await UserDialogs.Instance.AlertAsync(string.Format(AppResources.FieldEmptyError, AppResources.AlarmNameAndLastname));
                return;
            }

            // Values are written only after both checks pass, so a rejected save leaves the alarm
            // unchanged.
            _alarm.Number = number;
            _alarm.User = User;
            _alarm.Characteristic = Characteristic ;
            _alarm.Phone = Phone;

            await _navigationService.Close(this, _alarm);
        });

        public IMvxAsyncCommand Close => new MvxAsyncCommand(async () => await _navigationService.Close(this));

        #endregion
    }
}
