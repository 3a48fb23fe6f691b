/*
 * Keeps the work request given to Prepare in WorkRequest for the view to bind to. Its only
 * command, Close, closes the screen, and it changes nothing in the request.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Syletix.Claims.Core.FwkMobile.ViewModel;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest
{
    public class WorkRequestCommentsSolutionViewModel : BaseViewModel<WorkRequestDto>
    {
        private readonly IMvxNavigationService _navigationService;

        public WorkRequestDto WorkRequest { get; set; }

        public WorkRequestCommentsSolutionViewModel(IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public override void Prepare(WorkRequestDto workRequest)
        {
            WorkRequest = workRequest;
            // Raising every property lets the bound view pick up the new WorkRequest.
            RaiseAllPropertiesChanged();
        }

        public IMvxAsyncCommand Close => new MvxAsyncCommand(async () => await _navigationService.Close(this));
    }
}
