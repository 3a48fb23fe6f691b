/*
 * Collects the authorize/not-authorize decision and observations for a voucher, saves it, and
 * returns the voucher to the caller. Prepare builds the two radio options, defaults to Authorize
 * and formats the total cost. SaveCommand copies Details and the chosen State into the voucher. It
 * blocks a refusal without details and calls SaveVoucher. Only a successful save closes the dialog
 * with the voucher as its result. Close returns nothing.
 */
using Acr.UserDialogs;
using Syletix.Claims.Core.FwkMobile.ViewModel;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.Models.Voucher;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;
using System.Collections.Generic;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest
{
    public class WorkRequestVoucherAuthorizationViewModel : BaseViewModel<VoucherDto, VoucherDto>
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly IWorkRequestService _workRequestService;

        public RadioButtonItem State { get; set; }

        /// <summary>
        /// Maps the bool to a radio index: Authorize true gives 0 and false gives 1. Setting 2 also
        /// makes Authorize false, because only 0 means true.
        /// </summary>
        public int AuthorizeValue 
        { 
            get => Authorize ? 0 : 1;
            set {
                Authorize = value == 0;
                // Both properties are raised because one stored value, Authorize, backs both of
                // them.
                RaisePropertyChanged(() => AuthorizeValue);
                RaisePropertyChanged(() => Authorize);
            } 
        }

        public IList<RadioButtonItem> States { get; set; } = new List<RadioButtonItem>();
        public bool Authorize { get; set; } = true;
        public string TotalCost { get; set; }
        public string Details { get; set; }
        private VoucherDto _voucher { get; set; }

        public WorkRequestVoucherAuthorizationViewModel(IMvxNavigationService navigationService,
                                                        IWorkRequestService workRequestService)
        {
            _navigationService = navigationService;
            _workRequestService = workRequestService;
        }

        public override void Prepare(VoucherDto parameter)
        {
            // Currency symbol and number are joined with no space: "$" and 150.5 give "$150.5".
            // The number uses the current culture's ToString format.
            TotalCost = parameter.CurrencySymbol + parameter.TotalCost.ToString();
            _voucher = parameter;
            // SaveCommand compares State.Value against "AUTHORIZE", so these Value strings must
            // stay in step with that check.
            States.Add(new RadioButtonItem() { Caption = AppResources.Authorize, Value = "AUTHORIZE" });
            States.Add(new RadioButtonItem() { Caption = AppResources.NotAuthorize, Value = "NOT_AUTHORIZE" });
            State = States[0];
            // Raises every property at once, so bindings pick up TotalCost, States and State that
            // were set above.
            this.RaiseAllPropertiesChanged();
        }

        public IMvxAsyncCommand SaveCommand
        {
            get => new MvxAsyncCommand(async () =>
            {
                    _voucher.AuthorizeObservations = Details;
                    // The decision comes from the selected State item, not from Authorize or
                    // AuthorizeValue.
                    _voucher.Authorization = State.Value == "AUTHORIZE";

                    // Authorization was assigned just above, so .Value cannot be null here. A
                    // refusal needs Details, while an authorization may leave them empty.
                    if (!_voucher.Authorization.Value && string.IsNullOrEmpty(Details))
                    {
                        await UserDialogs.Instance.AlertAsync(String.Format(AppResources.FieldEmptyError, AppResources.Details));
                        return;
                    }

                    // A failed save has already been shown by ExecuteAsync, which then returns false;
                    // the dialog stays open.
                    if (!await ResponseBuilder.ExecuteAsync(async () =>
                    {
                        await _workRequestService.SaveVoucher(_voucher);
                        return true;
                    }))
                        return;

                    // Returning the voucher signals the calling screen to close as well, only
                    // after a save.
                    await _navigationService.Close(this, _voucher);
                
            });
        }

        public IMvxAsyncCommand Close
        {
            get => new MvxAsyncCommand(async () =>
            {
                // Closes without a result, so the calling screen gets null and stays open.
                await _navigationService.Close(this);
            });
        }
    }
}
