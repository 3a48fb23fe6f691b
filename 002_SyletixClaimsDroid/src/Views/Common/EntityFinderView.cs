/*
 * Shows a search dialog for picking entities. OnCreateDialog inflates the content into the shared
 * view field and builds an AlertDialog around it. OnCreateView, which Android calls afterwards,
 * binds that same view to the view model and returns it. The OK and Cancel buttons start hidden,
 * and the view model shows or hides them again through a callback.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Google.Android.Material.FloatingActionButton;
using AndroidX.AppCompat.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.DroidX.RecyclerView;
using Syletix.Claims.Core.Infrastructure.Localization;
using Android.Widget;
using Syletix.Claims.Core.Infrastructure.ViewModels.Common;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace Syletix.Claims.Droid.Views.Common
{
	[MvxDialogFragmentPresentation(Cancelable = true)]
	public class EntityFinderView : MvxDialogFragment<EntityFinderViewModel>
	{
		/// <summary>
		/// Filled by OnCreateDialog and then used by OnCreateView, so the dialog must be built
		/// first.
		/// </summary>
		View view;
		Dialog dialog;
		EditText searchText;
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

			var set = this.CreateBindingSet<EntityFinderView, EntityFinderViewModel>();
			// Tapping an item runs ItemSelectedCommand, while a long press runs
			// EnterSelectMultipleCommand.
			set.Bind(view.FindViewById<MvxRecyclerView>(Resource.Id.ItemList)).For(x => x.ItemClick).To(vm => vm.ItemSelectedCommand);
			set.Bind(view.FindViewById<MvxRecyclerView>(Resource.Id.ItemList)).For(x => x.ItemLongClick).To(vm => vm.EnterSelectMultipleCommand);
			set.Bind(view.FindViewById<FloatingActionButton>(Resource.Id.ScanQR)).For("Visibility").To(vm => vm.ShowQRScanner).WithConversion("Visibility");
			set.Bind(view.FindViewById<FloatingActionButton>(Resource.Id.ScanQR)).For("Click").To(vm => vm.ScanQR);
			searchText = view.FindViewById<EditText>(Resource.Id.SearchText);
			set.Bind(searchText).For(x => x.Text).To(vm => vm.SearchTerm);
			set.Apply();
			// Hands LongClickCallback to the view model, which decides when the OK and Cancel
			// buttons appear.
			ViewModel.OnLongClickViewCallback = LongClickCallback;

			// Margins are in pixels, and the 200 px right margin is applied only when the QR scan
			// button is visible.
			if (ViewModel.ShowQRScanner)
			{
				var layoutParams = new RelativeLayout.LayoutParams(
					 RelativeLayout.LayoutParams.MatchParent,
					 RelativeLayout.LayoutParams.WrapContent);
				layoutParams.RightMargin = 200;
				layoutParams.LeftMargin = 85;
				searchText.LayoutParameters = layoutParams;
			}

			return view;
		}

		/// <summary>
		/// Casts the stored dialog, so it relies on OnCreateDialog having built an AlertDialog.
		/// True shows both buttons, and false sets them to Gone so they take no space.
		/// </summary>
		void LongClickCallback(bool showButtons)
		{
			((AlertDialog)dialog).GetButton((int)DialogButtonType.Positive).Visibility = showButtons ? ViewStates.Visible : ViewStates.Gone;
			((AlertDialog)dialog).GetButton((int)DialogButtonType.Negative).Visibility = showButtons ? ViewStates.Visible : ViewStates.Gone;
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			this.EnsureBindingContextIsSet();
			// The parent is null because the AlertDialog hosts this view, not a container.
			view = this.BindingInflate(Resource.Layout.EntityFinderView_Fragment, null);
			var titleView = this.BindingInflate(Resource.Layout.EntityFinderView_Fragment_Title, null);
			titleView.FindViewById<TextView>(Resource.Id.Title).Text = AppResources.Search + "...";
			var builder = new AlertDialog.Builder(Activity)
				  .SetCustomTitle(titleView)
				  .SetView(view)
				  .SetPositiveButton(AppResources.Ok, OnPositiveButton)
				  .SetNegativeButton(AppResources.Cancel, OnNegativeButton);
			dialog = builder.Create();
			((AlertDialog)dialog).SetOnShowListener(new DialogInterfaceOnShowListener());
			return dialog;
		}

		async void OnNegativeButton(object sender, DialogClickEventArgs e)
		{
			// Close runs only when CanExecute allows it. As an async void handler, its exceptions
			// are not returned to the caller.
			if (ViewModel.Close.CanExecute())
				await ViewModel.Close.ExecuteAsync();
		}

		async void OnPositiveButton(object sender, DialogClickEventArgs e)
		{
			if (ViewModel.ConfirmCommand.CanExecute())
				await ViewModel.ConfirmCommand.ExecuteAsync();
		}

		private class DialogInterfaceOnShowListener : Java.Lang.Object, IDialogInterfaceOnShowListener
		{
			/// <summary>
			/// Hides both buttons each time the dialog is shown, so they reappear only through
			/// LongClickCallback.
			/// </summary>
			public void OnShow(IDialogInterface dialog)
			{
				((AlertDialog)dialog).GetButton((int)DialogButtonType.Positive).Visibility = ViewStates.Gone;
				((AlertDialog)dialog).GetButton((int)DialogButtonType.Negative).Visibility = ViewStates.Gone;
			}
		}
	}
}
