/*
 * Shows the work request's solution comments as a tab page in the work request root's tab layout.
 * The layout's text view is bound to WorkRequest.CommentsSolution. The host activity's action bar
 * is then shown with its home and up navigation enabled.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using AndroidX.Core.View;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest;
using Syletix.Claims.Droid.Support;
using Syletix.Claims.Droid.Support.Listener;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.Plugin.WebBrowser;

namespace Syletix.Claims.Droid.Views.Operational.WorkRequest
{
    [MvxTabLayoutPresentation(TabLayoutResourceId = Resource.Id.WorkRequestRootView_TabLayout, ViewPagerResourceId = Resource.Id.workRequestHost_viewPager, Title = "", ActivityHostViewModelType = typeof(WorkRequestRootViewModel))]
    public class WorkRequestCommentsSolutionView : MvxFragment<WorkRequestCommentsSolutionViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.work_request_comments_solution, null);
            var set = this.CreateBindingSet<WorkRequestCommentsSolutionView, WorkRequestCommentsSolutionViewModel>();
            // The binding reads through WorkRequest, so the text follows the CommentsSolution of
            // whatever work request the view model holds.
            set.Bind(view.FindViewById<TextView>(Resource.Id.workRequestCommentSolution_webView)).For(v => v.Text).To(vm => vm.WorkRequest.CommentsSolution);
            // The action bar calls below cast the host activity to AppCompatActivity, so this tab
            // must live in such an activity and that activity must have a support action bar.
            set.Apply();

            // Activo el boton de navegacin
            ((AppCompatActivity)Activity).SupportActionBar.SetHomeButtonEnabled(true);

            // Configuro el icono de navegacin
            ((AppCompatActivity)Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            ((AppCompatActivity)Activity).SupportActionBar.Show();

            return view;
        }
    }
}
