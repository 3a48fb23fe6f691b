/*
 * When a bottom-sheet dialog is shown, this stretches the sheet to the full screen height and
 * opens it fully expanded. The screen size comes from the MvvmCross current top activity.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Syletix.Claims.Core.Infrastructure.Localization;
using Google.Android.Material.BottomSheet;
using MvvmCross;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Binding.Bindings.Target.Construction;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;
namespace Syletix.Claims.Droid.Support.Listener
{
    public class DialogInterfaceShowListener : Java.Lang.Object, IDialogInterfaceOnShowListener
    {
        public void OnShow(IDialogInterface dialog)
        {


            // A BottomSheetDialog is expected here; the 'as' cast gives null for any other dialog
            // type.
            BottomSheetDialog d = dialog as BottomSheetDialog;

            // This is gotten directly from the source of BottomSheetDialog
            // in the wrapAroundContentInBottomSheet method
            FrameLayout bottomSheet = (FrameLayout)d.FindViewById(Resource.Id.design_bottom_sheet);
            var size = new Android.Util.DisplayMetrics();
            // Fills size with the display's pixel metrics. Its height is then used both as the
            // sheet's layout height and as its peek height.
            Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity.WindowManager.DefaultDisplay.GetMetrics(size);
            bottomSheet.LayoutParameters.Height = size.HeightPixels;
            var bottomSheetBehavior = BottomSheetBehavior.From(bottomSheet);
            // The peek height is the height of the collapsed state, so with the full screen height
            // even a collapsed sheet covers the screen.
            bottomSheetBehavior.PeekHeight = size.HeightPixels;
            bottomSheetBehavior.State = BottomSheetBehavior.StateExpanded;
        }
    }
}
