/*
 * Shows the details tab of a work request. The presenter places this fragment into the tab layout
 * and view pager of the activity hosting WorkRequestRootViewModel. When its view is created, it
 * inflates the details layout, binds the observations box to the work request, and turns on the up
 * button in the host's action bar.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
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
    public class WorkRequestDetailsView : MvxFragment<WorkRequestDetailsViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The view the base call returns is discarded; the one inflated below is returned
            // instead.
            base.OnCreateView(inflater, container, savedInstanceState);

            var view = this.BindingInflate(Resource.Layout.fragment_work_request_details, null);
            var set = this.CreateBindingSet<WorkRequestDetailsView, WorkRequestDetailsViewModel>();

            // For an EditText, MvvmCross binds Text both ways by default, so typed text flows back
            // into WorkRequest.Observations.
            set.Bind(view.FindViewById<EditText>(Resource.Id.etObservations)).For(v => v.Text).To(vm => vm.WorkRequest.Observations);
            // The same box is enabled or disabled by CanEditDetails, which locks observations when
            // details cannot be edited.
            set.Bind(view.FindViewById<EditText>(Resource.Id.etObservations)).For(v => v.Enabled).To(vm => vm.WorkRequest.CanEditDetails);

            // Bindings in the set take effect only once Apply runs.
            set.Apply();


            ((AppCompatActivity)Activity).SupportActionBar.SetHomeButtonEnabled(true);
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            ((AppCompatActivity)Activity).SupportActionBar.Show();

            // The host activity must be an AppCompatActivity with a support action bar, or the
            // casts and calls above throw.
            return view;
        }

    }
}
