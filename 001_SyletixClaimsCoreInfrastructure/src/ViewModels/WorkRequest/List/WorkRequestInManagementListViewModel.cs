/*
 * Lists work requests in management. It reuses WorkRequestBaseListViewModel, passing its services
 * through unchanged and only setting CurrentState to the InManagement filter.
 */
using Acr.UserDialogs;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest.List
{
    public class WorkRequestInManagementListViewModel : WorkRequestBaseListViewModel
    {
        public WorkRequestInManagementListViewModel(IMvxNavigationService navigationService, IUserService userService, IWorkRequestService workRequestService, ICategoryService categoryService, ISynchronizationService synchronizationService)
            : base(navigationService, userService, workRequestService, categoryService, synchronizationService)
        {
            // This is the second tab (index 1) that the root view model opens. It is selected when
            // nothing is pending accordance but some requests are in management.
            CurrentState = WorkRequestStateFilter.InManagement;
        }
    }
}
