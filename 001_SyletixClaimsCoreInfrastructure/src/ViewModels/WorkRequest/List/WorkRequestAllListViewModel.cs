/*
 * Lists work requests without narrowing them by state: it supplies the same services as every list
 * screen to the shared base list view model and only picks the state filter that the base class
 * then uses.
 */
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using MvvmCross.Navigation;

namespace Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest.List
{
    public class WorkRequestAllListViewModel : WorkRequestBaseListViewModel
    {
        public WorkRequestAllListViewModel(IMvxNavigationService navigationService, 
                                           IUserService userService, 
                                           IWorkRequestService workRequestService, 
                                           ICategoryService categoryService, 
                                           ISynchronizationService synchronizationService) : base(navigationService, userService, workRequestService, categoryService, synchronizationService)
        {
            // Set in the constructor, so the "All" filter is already in place before the base
            // class's lifecycle methods run.
            CurrentState = WorkRequestStateFilter.All;
        }
    }
}
