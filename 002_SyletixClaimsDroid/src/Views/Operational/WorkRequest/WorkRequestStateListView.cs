/*
 * Shows the state tab of a work request, in the same host tab layout and view pager as the details
 * tab. It inflates the status layout and shows the host's up button.
 */
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;
using MvvmCross.WeakSubscription;
using Shiny.Notifications;

namespace Syletix.Claims.Droid.Views.Operational.WorkRequest
{
    [MvxTabLayoutPresentation(
        TabLayoutResourceId = Resource.Id.WorkRequestRootView_TabLayout,
        ViewPagerResourceId = Resource.Id.workRequestHost_viewPager,
        Title = "",
        ActivityHostViewModelType = typeof(WorkRequestRootViewModel)
    )]
    public class WorkRequestStateListView : MvxFragment<WorkRequestStateListViewModel>
    {
        /// <summary>
        /// This fragment builds no binding set, so the view model reaches the view only through
        /// bindings declared in the inflated layout.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // BindingInflate, rather than the plain inflater, processes any binding attributes in
            // the layout against this fragment's view model.
            var view = this.BindingInflate(Resource.Layout.fragment_work_request_status, null);


            ((AppCompatActivity)Activity).SupportActionBar.SetHomeButtonEnabled(true);
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            ((AppCompatActivity)Activity).SupportActionBar.Show();

            // The host activity must be an AppCompatActivity with an action bar, or the action bar
            // calls above fail.
            return view;
        }
    }
}
