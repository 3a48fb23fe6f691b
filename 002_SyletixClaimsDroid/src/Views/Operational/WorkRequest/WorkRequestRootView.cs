/*
 * Android screen for a work request that shows its sections as tabs. On a fresh start it runs the
 * view model's command to open the child screens, and the view model calls back with six flags
 * that decide which tabs exist, so each tab can be given its label. Both the Up button and the
 * Back key ask the user to confirm that unsaved changes will be lost before leaving. Permission
 * results are passed on to Xamarin.Essentials.
 */
using System;
using Acr.UserDialogs;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Google.Android.Material.Tabs;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest;
using MvvmCross.Platforms.Android.Views;

namespace Syletix.Claims.Droid.Views.Operational.WorkRequest
{
    /// <summary>
    /// Rotation and screen-size changes are handled by the activity itself, so it is not recreated
    /// and the tabs are not rebuilt.
    /// </summary>
    [Activity(Theme = "@style/AppTheme", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class WorkRequestRootView : MvxActivity<WorkRequestRootViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Title = ViewModel.Title;

            SetContentView(Resource.Layout.WorkRequestRootView);

            // A null bundle means a fresh start, not a restore, so the child screens are opened
            // only once.
            if (bundle == null)
            {
                // The flags arrive in a different order than the order in which tabs are labelled
                // below.
                ViewModel.ShowInitialViewModelsCommand.Execute(new Action<bool, bool, bool, bool, bool, bool>((showVoucher, showAlarm, showState, showAttachments, showDetails, showCommentsSolution) =>
                {
                    // View changes must run on the UI thread, so the labelling is posted there.
                    RunOnUiThread(() =>
                    {
                        // Position 0 is always the Request tab, and each shown section takes the
                        // next position in this fixed order. For example, with details hidden and
                        // state shown, Status goes at position 1.
                        var index = 0;
                        var tabLayout = FindViewById<TabLayout>(Resource.Id.WorkRequestRootView_TabLayout);
                        tabLayout.GetTabAt(index).SetText(AppResources.Request);

                        if (showDetails)
                        {
                            index++;
                            tabLayout.GetTabAt(index).SetText(AppResources.Details);
                        }

                        if (showState)
                        {
                            index++;
                            tabLayout.GetTabAt(index).SetText(AppResources.Status);
                        }

                        if (showAttachments)
                        {
                            index++;
                            tabLayout.GetTabAt(index).SetText(AppResources.Attachments);
                        }

                        if (showCommentsSolution)
                        {
                            index++;
                            tabLayout.GetTabAt(index).SetText(AppResources.CommentsSolution);
                        }

                        if (showVoucher)
                        {
                            index++;
                            tabLayout.GetTabAt(index).SetText(AppResources.AssociatedVouchers);
                        }

                        if (showAlarm)
                        {
                            index++;
                            tabLayout.GetTabAt(index).SetText(AppResources.Alarm);
                        }
                    });
                }));
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;
            // Up is routed through OnBackPressed so it gets the same confirmation.
            if (id == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            // The activity closes only when the user confirms; choosing No keeps it open.
            Action<bool> onAction = new Action<bool>((result) =>
            {
                if(result)
                 base.OnBackPressed();
            });

            // The dialog returns at once, and the answer arrives later through OnAction.
            UserDialogs.Instance.Confirm(new ConfirmConfig() { Message = AppResources.WillLoseChangesQuestion, OkText = AppResources.Yes, CancelText = AppResources.No, OnAction = onAction });
        }
    }
}
