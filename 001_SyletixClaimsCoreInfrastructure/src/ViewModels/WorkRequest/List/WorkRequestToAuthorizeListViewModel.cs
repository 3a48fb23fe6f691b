/*
 * Lists work requests awaiting authorization. It reuses WorkRequestBaseListViewModel, passing its
 * services through unchanged and only setting CurrentState to the ToAuthorize filter.
 */
using Acr.UserDialogs;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest.List
{
    public class WorkRequestToAuthorizeListViewModel : WorkRequestBaseListViewModel
    {
        public WorkRequestToAuthorizeListViewModel(IMvxNavigationService navigationService, IUserService userService, IWorkRequestService workRequestService, ICategoryService categoryService, ISynchronizationService synchronizationService)
            : base(navigationService, userService, workRequestService, categoryService, synchronizationService)
        {
            // This is the third tab (index 2) that the root view model opens. It is selected when
            // the two earlier tabs are empty but some requests await authorization.
            CurrentState = WorkRequestStateFilter.ToAuthorize;
        }
    }
}
