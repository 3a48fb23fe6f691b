/*
 * Shows a work request's state list. Prepare copies the request's States into Items, using an
 * empty collection when States is null, and then signals all properties so the bindings refresh.
 * Close closes this view model.
 */
using Syletix.Claims.Core.FwkMobile.ViewModel;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System.Collections.ObjectModel;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest
{
    public class WorkRequestStateListViewModel : BaseViewModel<WorkRequestDto>
    {
        private readonly IMvxNavigationService _navigationService;
        public ObservableCollection<WorkRequestStateDto> Items { get; set; }
        private WorkRequestDto _workRequest;
       

        public WorkRequestStateListViewModel(IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public override void Prepare(WorkRequestDto parameter)
        {
            _workRequest = parameter;
            
            if (_workRequest.States == null)
            {
                Items = new ObservableCollection<WorkRequestStateDto>();
            }
            else
            {
                // Items gets its own list, so adding to or removing from Items leaves
                // _workRequest.States unchanged, though both hold the same element objects.
                Items = new ObservableCollection<WorkRequestStateDto>(_workRequest.States);
            }

            // Items is a plain auto-property, so this call is what tells bindings it was replaced.
            RaiseAllPropertiesChanged();
        }

        public IMvxAsyncCommand Close => new MvxAsyncCommand(async () =>
        {
            await _navigationService.Close(this);
        }, () => true);
    }
}
