/*
 * Lists work requests pending accordance. It reuses WorkRequestBaseListViewModel, passing its
 * services through unchanged and only setting CurrentState to the PendingAccordance filter.
 */
using Acr.UserDialogs;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest.List
{
    public class WorkRequestPendingAccordanceListViewModel : WorkRequestBaseListViewModel
    {
        public WorkRequestPendingAccordanceListViewModel(IMvxNavigationService navigationService, IUserService userService, IWorkRequestService workRequestService, ICategoryService categoryService, ISynchronizationService synchronizationService)
         : base(navigationService, userService, workRequestService, categoryService, synchronizationService)
        {
            // This is the first tab (index 0). It is selected when requests are pending
            // accordance, and also as the fallback when every count is zero.
            CurrentState = WorkRequestStateFilter.PendingAccordance;
        }
    }
}
