/*
 * Shows a voucher's authorization report and lets the user open the authorize/not-authorize dialog
 * for it. Prepare stores the voucher passed in by navigation. Initialize then downloads the report
 * bytes and the current user and raises Initialized so the view knows both are ready.
 * ShowAuthorizationModal navigates to WorkRequestVoucherAuthorizationViewModel and closes this
 * screen too when that dialog returns a voucher, which it does only after a successful save.
 */
using Acr.UserDialogs;
using Syletix.Claims.Core.FwkMobile.ViewModel;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Services.Exceptions;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models.User;
using Syletix.Claims.Core.Infrastructure.Services.Models.Voucher;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;
using System.Drawing;
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest
{
    public class WorkRequestVoucherAuthorizationPDFViewModel : BaseViewModel<VoucherDto>
    {
        private readonly IMvxNavigationService _navigationService;
        private readonly IUserService _userService;
        private readonly IVoucherService _voucherService;

        public VoucherDto Voucher { get; set; }

        public byte[] Report { get; set; }
        public UserDto User { get; set; }
        public bool Initialized { get; set; } = false;

        public WorkRequestVoucherAuthorizationPDFViewModel(IMvxNavigationService navigationService,
                                                         IUserService userService,
                                                         IVoucherService voucherService)
        {
            _navigationService = navigationService;
            _userService = userService;
            _voucherService = voucherService; 
        }

        /// <summary>
        /// Runs before Initialize, so Voucher is set by the time Initialize reads its VoucherId.
        /// </summary>
        public override void Prepare(VoucherDto parameter)
        {
            Voucher = parameter;
            RaisePropertyChanged(() => Voucher);
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Only NoInternetConnectionException is handled inside the lambda; any other exception
            // is left to ResponseBuilder.ExecuteAsync.
            await ResponseBuilder.ExecuteAsync(async () =>
            {
                try
                {
                    // Report and User raise no change notification of their own; the view learns
                    // they are set through the Initialized notification below.
                    Report = await _voucherService.DownloadFromInternet(Voucher.VoucherId);
                    User = await _userService.Get().ConfigureAwait(false);

                    // Reached only if both downloads succeed, so Initialized stays false when the
                    // connection is missing.
                    Initialized = true;
                    await RaisePropertyChanged(() => Initialized);
                }
                catch (NoInternetConnectionException)
                {
                    // Without a connection a 3000 ms orange toast is shown instead of the report,
                    // and Initialized stays false.
                    UserDialogs.Instance.Toast(new ToastConfig(AppResources.NoInternetConnectionDetected)
                                               .SetDuration(3000)
                                               .SetBackgroundColor(Color.Orange));
                }
                // The lambda returns true even after the no-connection toast, since that case has
                // already been handled here.
                return true;
            });

        }

        public IMvxAsyncCommand ShowAuthorizationModal
        {
            get => new MvxAsyncCommand(async () =>
            {
                // The dialog returns null when it is closed without a result, for example through
                // its Close command. Then this screen stays open.
                var result = await _navigationService.Navigate<WorkRequestVoucherAuthorizationViewModel, VoucherDto, VoucherDto>(Voucher);
                if (result != null)
                    await _navigationService.Close(this);
            });
        }

        public IMvxAsyncCommand Close
        {
            // Closes this screen with no result, since it was opened without a result type.
            get => new MvxAsyncCommand(async () =>
            {
                await _navigationService.Close(this);
            });
        }
    }
}
