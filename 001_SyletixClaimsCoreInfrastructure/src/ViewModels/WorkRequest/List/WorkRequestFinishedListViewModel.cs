/*
 * Lists work requests in the finished state. It reuses WorkRequestBaseListViewModel, passing its
 * services through unchanged and only setting CurrentState to the Finished filter.
 */
using Acr.UserDialogs;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest.List
{
    public class WorkRequestFinishedListViewModel : WorkRequestBaseListViewModel
    {
        public WorkRequestFinishedListViewModel(IMvxNavigationService navigationService, IUserService userService, IWorkRequestService workRequestService, ICategoryService categoryService, ISynchronizationService synchronizationService)
           : base(navigationService, userService, workRequestService, categoryService, synchronizationService)
        {
            // This is the fourth tab (index 3) that WorkRequestListRootViewModel opens. It is
            // selected when finished requests exist and no earlier tab has any.
            CurrentState = WorkRequestStateFilter.Finished;
        }
    }
}
