/*
 * Shows a non-cancelable dialog holding a tree of layout entries with a search box. OnCreateDialog
 * inflates the content into the view field. OnCreateView then finds the tree, binds this view's
 * Initialized and SearchTerm properties to the view model, and forwards tapped nodes to
 * ItemSelectedCommand. The tree is filled only when the view model reports Initialized as true.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.AppCompat.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;
using Syletix.Claims.Core.Infrastructure.ViewModels.Common;
using Syncfusion.Android.TreeView;
using Syletix.Claims.Droid.Support.TreeView;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;
using Syletix.Claims.Core.Infrastructure.Localization;
using Android.Widget;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace Syletix.Claims.Droid.Views.Common
{
	[MvxDialogFragmentPresentation(Cancelable = false)]
	public class LayoutView : MvxDialogFragment<LayoutViewModel>
	{
		View view;
		SfTreeView _treeView;
		/// <summary>
		/// Setting true configures the tree: children are read from a property named Children,
		/// items come from ViewModel.Items, and a NodeAdapter is attached. Setting false only
		/// stores the flag.
		/// </summary>
		public bool Initialized
		{
			get => _initialized;
			set
			{
				_initialized = value;
				if (value)
				{
					_treeView.ChildPropertyName = "Children";
					_treeView.ItemsSource = ViewModel.Items;
					_treeView.Adapter = new NodeAdapter<LayoutDto>(true);
				}
			}
		}

		bool _initialized;

		/// <summary>
		/// The stored value isn't read here. Each change reassigns ItemsSource from
		/// ViewModel.Items, so the tree picks up whatever the view model holds after the search
		/// term changed.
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

		string _searchTerm;

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			// This must be found before set.Apply, because applying the bindings can run the
			// Initialized and SearchTerm setters, which use the tree.
			_treeView = view.FindViewById<SfTreeView>(Resource.Id.treeView);
			var set = this.CreateBindingSet<LayoutView, LayoutViewModel>();
			set.Bind(this).For(v => v.Initialized).To(vm => vm.Initialized);            
            set.Bind(view.FindViewById<TextView>(Resource.Id.SearchText)).For(v => v.Text).To(vm => vm.SearchTerm);
            set.Bind(this).For(v => v.SearchTerm).To(vm => vm.SearchTerm);

            _treeView.ItemTapped += async (object sender, ItemTappedEventArgs e) =>
			{
				// If the node content isn't a LayoutDto, 'as' yields null, and that null is passed
				// to the command.
				await ViewModel.ItemSelectedCommand.ExecuteAsync(e.Node.Content as LayoutDto);
			};
			set.Apply();

			return view;
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			this.EnsureBindingContextIsSet();
			view = this.BindingInflate(Resource.Layout.LayoutView_Fragment, null);
			var titleView = this.BindingInflate(Resource.Layout.EntityFinderView_Fragment_Title, null);
			// For example, a Layout label of "Floor" puts "floor" into the SearchSomething text,
			// followed by "...".
			titleView.FindViewById<TextView>(Resource.Id.Title).Text = string.Format(AppResources.SearchSomething, ViewModel.Labels.Layout.ToLower()) + "...";
			var builder = new AlertDialog.Builder(Activity)
				.SetCustomTitle(titleView)
				.SetView(view);
			// No OK or Cancel buttons are added, and the dialog is not cancelable.
			return builder.Create();
		}
	}
}
