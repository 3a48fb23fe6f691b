/*
 * Lists the vouchers of a work request and opens the report screen for the one the user taps.
 * Prepare copies the request's voucher summaries into Items. On selection the command checks
 * connectivity, fetches the full voucher by Id, and passes it to
 * WorkRequestVoucherAuthorizationPDFViewModel.
 */
using Acr.UserDialogs;
using Syletix.Claims.Core.FwkMobile.ViewModel;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models.Voucher;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using Syletix.Claims.Core.Infrastructure.Support;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;
using System.Collections.Generic;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest
{
    public class WorkRequestVoucherListViewModel : BaseViewModel<WorkRequestDto>
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly IVoucherService _voucherService;

        public IList<VoucherListItem> Items { get; set; }

        public WorkRequestVoucherListViewModel(IMvxNavigationService navigationService,
                                               IVoucherService voucherService)
        {
            _navigationService = navigationService;
            _voucherService = voucherService;
        }

        public override void Prepare(WorkRequestDto parameter)
        {
            // Copying into a new List keeps Items separate from the DTO's collection. A null
            // Vouchers makes the List constructor throw ArgumentNullException.
            Items = new List<VoucherListItem>(parameter.Vouchers);
        }

        public IMvxAsyncCommand<VoucherListItem> ItemSelectedCommand
        {
            get => new MvxAsyncCommand<VoucherListItem>(async (item) =>
            {
                // Checked before the fetch: without a connection a 3000 ms orange toast is shown
                // and nothing is loaded or opened.
                if (!Utils.HasInternetConnection())
                {
                    UserDialogs.Instance.Toast(new ToastConfig($"{AppResources.NoInternetConnectionDetected}")
                                               .SetDuration(3000)
                                               .SetBackgroundColor(System.Drawing.Color.Orange));
                    return;
                }
                // The list item holds only a summary, so the full VoucherDto needed by the report
                // screen is loaded by the item's Id.
                var voucher = await _voucherService.GetById(item.Id); 
                await _navigationService.Navigate<WorkRequestVoucherAuthorizationPDFViewModel, VoucherDto>(voucher);
            });
        }

        public IMvxAsyncCommand Close
        {
            get => new MvxAsyncCommand(async () =>
            {
                // Closes this list with no result.
                await _navigationService.Close(this);
            });
        }
    }
}
