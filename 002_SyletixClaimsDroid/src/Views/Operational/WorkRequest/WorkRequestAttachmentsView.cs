/*
 * Hosts the work request attachments screen as one tab page in the work request root's tab layout
 * and view pager, with all layout and behavior coming from the shared AttachmentsView base.
 */
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Views;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest;
using Syletix.Claims.Droid.Support.Services.FileUtils;
using Syletix.Claims.Droid.Views.Common;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using IOFile = Java.IO.File;

namespace Syletix.Claims.Droid.Views.Operational.WorkRequest
{
    [MvxTabLayoutPresentation(TabLayoutResourceId = Resource.Id.WorkRequestRootView_TabLayout, ViewPagerResourceId = Resource.Id.workRequestHost_viewPager, Title = "", ActivityHostViewModelType = typeof(WorkRequestRootViewModel))]
    public class WorkRequestAttachmentsView : AttachmentsView<WorkRequestAttachmentsViewModel>
    {
        /// <summary>
        /// Adds nothing of its own and returns whatever view the base class builds.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }
    }
}
