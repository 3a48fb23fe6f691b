/*
 * Shows a work request's alarms as a tab fragment. The list's item clicks, the add button and that
 * button's visibility are bound to the view model, and swiping a row left removes it and offers an
 * undo through a snackbar. The swipe setup pairs a SwipeOptions instance, which holds the colour,
 * icon and callbacks, with a SwipeHelperCallback that an ItemTouchHelper attaches to the same
 * recycler view. Each time the view is created, the host activity's action bar is shown with its
 * up button enabled.
 */
namespace Syletix.Claims.Droid.Views.Operational.WorkRequest
{
    using System;
    using Android.OS;
    using Android.Views;
    using Syletix.Claims.Core.Infrastructure.Localization;
    using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest;
    using Syletix.Claims.Droid.Support;
    using Syletix.Claims.Droid.Support.SwipeTouch;
    using MvvmCross.Binding.BindingContext;
    using MvvmCross.Platforms.Android.Binding.BindingContext;
    using MvvmCross.Platforms.Android.Presenters.Attributes;
    using MvvmCross.Platforms.Android.Views.Fragments;
    using AndroidX.RecyclerView.Widget;
    using Google.Android.Material.FloatingActionButton;
    using MvvmCross.DroidX.RecyclerView;

    /// <summary>
    /// Shown as a tab in the WorkRequestRootViewModel host, using the host's tab layout and view
    /// pager ids. The empty Title gives the tab no label from here.
    /// </summary>
    [MvxTabLayoutPresentation(ActivityHostViewModelType = typeof(WorkRequestRootViewModel), TabLayoutResourceId = Resource.Id.WorkRequestRootView_TabLayout, ViewPagerResourceId = Resource.Id.workRequestHost_viewPager, Title = "")]        
    public class WorkRequestAlarmListView : MvxFragment<WorkRequestAlarmListViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // BindingInflate applies the bindings declared in the layout XML. The null parent
            // means the view is not attached here; Android attaches the view that OnCreateView
            // returns.
            var view = this.BindingInflate(Resource.Layout.work_request_alarm_list_view, null);

            var set = this.CreateBindingSet<WorkRequestAlarmListView, WorkRequestAlarmListViewModel>();
            set.Bind(view.FindViewById<MvxRecyclerView>(Resource.Id.rv_events)).For(x => x.ItemClick).To(vm => vm.ItemSelectedCommand);
            set.Bind(view.FindViewById<FloatingActionButton>(Resource.Id.fab_new)).For("Click").To(vm => vm.NewAlarmCommand);
            // The add button's visibility follows CanEdit through the Visibility converter.
            set.Bind(view.FindViewById<FloatingActionButton>(Resource.Id.fab_new)).For("Visibility").To(vm => vm.CanEdit).WithConversion("Visibility");
            set.Apply();

            // The options are typed to WorkRequestAlarmDto so that the callbacks receive the
            // swiped row's item directly.
            SwipeOptions<Core.Infrastructure.Services.Models.WorkRequest.WorkRequestAlarmDto> options = new SwipeOptions<Core.Infrastructure.Services.Models.WorkRequest.WorkRequestAlarmDto>
            {
                OnSwipeLeftBackgroundResourceId = Resource.Color.primary_dark_material_light_1,
                OnSwipeLeftDrawableIconId = Resource.Drawable.ic_action_delete,
                OnSwipeLeft = (item) =>
                {
                    // The item is removed by its position in Items. IndexOf gives -1 when the item
                    // is not in Items, and that -1 is passed on as is.
                    this.ViewModel.RemoveItemCommand.Execute(this.ViewModel.Items.IndexOf(item));
                    return true;
                },
                OnSwipeLeftSnackbarAction = (item) => { this.ViewModel.UndoCommand.Execute(item.Id); },
            };

            var rvEvents = view.FindViewById<MvxRecyclerView>(Resource.Id.rv_events);
            // The callback receives both the options and the recycler view. Once the helper is
            // attached, it sends swipe gestures on rvEvents rows to that callback.
            ItemTouchHelper itemTouchHelper = new ItemTouchHelper(new SwipeHelperCallback<Core.Infrastructure.Services.Models.WorkRequest.WorkRequestAlarmDto>(options, rvEvents));
            itemTouchHelper.AttachToRecyclerView(rvEvents);
            ((AndroidX.AppCompat.App.AppCompatActivity)this.Activity).SupportActionBar.SetHomeButtonEnabled(true);
            ((AndroidX.AppCompat.App.AppCompatActivity)this.Activity).SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            ((AndroidX.AppCompat.App.AppCompatActivity)this.Activity).SupportActionBar.Show();
            return view;
        }        
    }
}
