/*
 * Shows the synchronization list as a fragment inside MainViewModel's content frame. Row clicks
 * are bound to ItemSelectedCommand, and a pull-to-refresh gesture forces a synchronization. Each
 * time its view is created, it sets the activity title and turns off the action bar's up button.
 */
namespace Syletix.Claims.Droid.Views
{
    using Android.OS;
    using Android.Views;
    using Syletix.Claims.Core.Infrastructure.Localization;
    using MvvmCross.Binding.BindingContext;
    using MvvmCross.DroidX.RecyclerView;
    using MvvmCross.Platforms.Android.Binding.BindingContext;
    using MvvmCross.Platforms.Android.Presenters.Attributes;
    using MvvmCross.Platforms.Android.Views.Fragments;
    using MvvmCross.DroidX;
    using Syletix.Claims.Core.Infrastructure.ViewModels;
    using MvvmCross.WeakSubscription;

    /// <summary>
    /// The third argument adds this fragment's transaction to the back stack.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, true)]
    public class SynchronizationView : MvxFragment<SynchronizationViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // The title is read from AppResources once, when the view is created, and is not
            // bound.
            this.Activity.Title = AppResources.Synchronization;

            var view = this.BindingInflate(Resource.Layout.synchonization_view, null);

            var set = this.CreateBindingSet<SynchronizationView, SynchronizationViewModel>();
            set.Bind(view.FindViewById<MvxRecyclerView>(Resource.Id.rv_synchronization)).For(v => v.ItemClick).To(vm => vm.ItemSelectedCommand);
            set.Apply();

            ((AndroidX.AppCompat.App.AppCompatActivity)this.Activity).SupportActionBar.SetHomeButtonEnabled(false);
            ((AndroidX.AppCompat.App.AppCompatActivity)this.Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(false);
            ((AndroidX.AppCompat.App.AppCompatActivity)this.Activity).SupportActionBar.Show();

            var swipeRefresh = view.FindViewById<MvxSwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);
            // The refresh handler is attached only when the layout contains the swipe layout.
            if (swipeRefresh != null)
            {
                swipeRefresh.Refresh += (sender, e) =>
                {                    
                    this.ViewModel.ForceSynchronizationCommand.Execute(null);
                    // Refreshing is cleared as soon as Execute returns, not when the
                    // synchronization reports that it has finished.
                    swipeRefresh.Refreshing = false;
                };
            }            

            return view;
        }
    }
}
