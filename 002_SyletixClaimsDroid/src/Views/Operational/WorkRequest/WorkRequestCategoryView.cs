/*
 * Shows categories as a tree in a bottom sheet dialog with a search field and a toolbar that
 * closes it. OnCreateDialog inflates the layout, wires the tree and finds the toolbar.
 * OnCreateView, called afterwards, binds the search field and sets the toolbar's title and
 * navigation. Tapping a node selects that category and holding it shows its description.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest;
using Syletix.Claims.Droid.Support.Listener;
using Google.Android.Material.AppBar;
using Google.Android.Material.BottomSheet;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.DroidX.Material;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.Plugin.Location;
using Syncfusion.Android.TreeView;
using View = Android.Views.View;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;
using Syletix.Claims.Droid.Support.TreeView;
using Syletix.Claims.Core.Infrastructure.Services.Models.Location;
using System;

namespace Syletix.Claims.Droid.Views.Operational.WorkRequest
{
    [MvxDialogFragmentPresentation]
    public class WorkRequestCategoryView : MvxBottomSheetDialogFragment<WorkRequestCategoryViewModel>
    {
        private View _view;
        private BottomSheetDialog _dialog;
        private MaterialToolbar _materialToolbar;
        private SfTreeView _treeView;
        private string _searchTerm;

        /// <summary>
        /// Bound to the view model's SearchTerm; each change reassigns ViewModel.Items to the tree
        /// so it shows whatever the list holds after the new term. The setter needs _treeView,
        /// which is set in OnCreateDialog.
        /// </summary>
        public string SearchTerm
        {
            get => _searchTerm;
            set
            {
                _searchTerm = value;
                _treeView.ItemsSource = ViewModel.Items;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            var set = this.CreateBindingSet<WorkRequestCategoryView, WorkRequestCategoryViewModel>();
            // The edit text and this view's SearchTerm bind to the same view-model property, so
            // typing updates the view model and that change then refreshes the tree.
            set.Bind(_view.FindViewById<TextView>(Resource.Id.workRequestCategoryView_editText)).For(v => v.Text).To(vm => vm.SearchTerm);
            set.Bind(this).For(v => v.SearchTerm).To(vm => vm.SearchTerm);
            set.Apply();

            _materialToolbar.Title = AppResources.Categories;
            // The toolbar's navigation icon closes the sheet through the view model's Close
            // command.
            _materialToolbar.SetNavigationOnClickListener(new ClickListener(() => ViewModel.Close.Execute()));
            return _view;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet();            
            _view = this.BindingInflate(Resource.Layout.work_request_category, null);
            _treeView = _view.FindViewById<SfTreeView>(Resource.Id.workRequestCategoryView_solnoDor);
            // The node content is cast with as, so a node holding anything other than a
            // CategoryDto passes null to the command.
            _treeView.ItemTapped += async (object sender, ItemTappedEventArgs e) => await ViewModel.ItemSelectedCommand.ExecuteAsync(e.Node.Content as CategoryDto);
            _treeView.ItemHolding += async (object sender, ItemHoldingEventArgs e) => await ViewModel.ShowDescriptionCommand.ExecuteAsync(e.Node.Content as CategoryDto);
            // Tells the tree which property of each item holds its child categories.
            _treeView.ChildPropertyName = "Children";
            _treeView.ItemsSource = ViewModel.Items;
            _treeView.Adapter = new NodeAdapter<CategoryDto>(true);
            // The base fragment creates the dialog, which is cast here to a bottom sheet dialog
            // before the show listener is attached.
            _dialog = base.OnCreateDialog(savedInstanceState) as BottomSheetDialog;
            _dialog.SetOnShowListener(new DialogInterfaceShowListener());
            _materialToolbar = _view.FindViewById<MaterialToolbar>(Resource.Id.workRequestCategoryView_materialToolbar);
            return _dialog;
        }
    }
}
