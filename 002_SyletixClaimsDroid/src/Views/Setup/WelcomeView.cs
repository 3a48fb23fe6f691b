/*
 * Shows the first setup screen. The welcome, title and two description texts are bound from
 * TextSource through the Language converter, and the Next button's text and click are bound to the
 * view model. The action bar's up arrow and the back button both just finish the activity. Because
 * the activity is declared with NoHistory, it is not kept in the back stack once the user moves
 * past it.
 */
namespace Syletix.Claims.Droid.Views.Setup
{
    using Android.App;
    using Android.Content.PM;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using Syletix.Claims.Core.Infrastructure.ViewModels.Setup;
    using MvvmCross.Binding.BindingContext;
    using MvvmCross.Platforms.Android.Views;

    /// <summary>
    /// The welcome view.
    /// </summary>
    [Activity(Theme = "@style/Welcome.Theme.Dark", MainLauncher = false, NoHistory = true)]
    public class WelcomeView : MvxActivity<WelcomeViewModel>
    {
        /// <summary>
        /// When the activity is created.
        /// </summary>
        /// <param name="bundle">The bundle received as an argument.</param>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            this.SetContentView(Resource.Layout.welcome_view);
                       
            var set = this.CreateBindingSet<WelcomeView, WelcomeViewModel>();
            // TextView labels bind their default target, their text, so no For is needed on these
            // lines.
            set.Bind(this.FindViewById<TextView>(Resource.Id.lbl_welcome)).To(vm => vm.TextSource).WithConversion("Language", "WelcomeTo");
            set.Bind(this.FindViewById<TextView>(Resource.Id.lbl_title)).To(vm => vm.TextSource).WithConversion("Language", "SyletixClaims");
            set.Bind(this.FindViewById<TextView>(Resource.Id.lbl_description1)).To(vm => vm.TextSource).WithConversion("Language", "Configure1");
            set.Bind(this.FindViewById<TextView>(Resource.Id.lbl_description2)).To(vm => vm.TextSource).WithConversion("Language", "Configure2");
            set.Bind(this.FindViewById<Button>(Resource.Id.btn_apply)).For(v => v.Text).To(vm => vm.TextSource).WithConversion("Language", "Next");
            // With no For, the button's click is bound, and tapping it runs GoToNextStep.
            set.Bind(this.FindViewById<Button>(Resource.Id.btn_apply)).To(vm => vm.GoToNextStep);            
            set.Apply();

            // KeepScreenOn stops the display from sleeping while this screen is visible.
            this.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
        }

        /// <summary>
        /// When the options item is selected in the action bar.
        /// </summary>
        /// <param name="item">The menu item.</param>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int resourceId = item.ItemId;
            switch (resourceId)
            {
                // Android.Resource.Id.Home is the id that the action bar's up/home button reports.
                // Returning true marks the event as handled.
                case Android.Resource.Id.Home:
                    {
                        this.Finish();
                        return true;
                    }

                default:
                    // Every other menu item falls through to the base handling.
                    return base.OnOptionsItemSelected(item);
            }
        }

        /// <summary>
        /// When the back is pressed in the view.
        /// </summary>
        public override void OnBackPressed()
        {
            // Base is not called; Finish closes this activity directly.
            this.Finish();
        }
    }
}
