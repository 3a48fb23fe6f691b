/*
 * Presents the login screen as an MvvmCross activity bound to LoginViewModel. OnCreate inflates
 * the layout, links the fields, hints, sign-in button and sign-up link to view-model properties
 * and commands in one binding set, and keeps the screen on. Hints and button texts come from the
 * view model's TextSource, passed through the Language converter with a key for each control. Back
 * is overridden so that it sends the user to the home screen and does not leave this activity.
 */
namespace Syletix.Claims.Droid.Views
{
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.Views;
    using Android.Widget;
    using Syletix.Claims.Core.Infrastructure.ViewModels;
    using Google.Android.Material.TextField;
    using MvvmCross.Binding.BindingContext;
    using MvvmCross.Platforms.Android.Views;

    /// <summary>
    /// NoHistory is false, so the activity stays in the back stack. SingleTop reuses an instance
    /// that is already on top of the stack and does not start a new one.
    /// </summary>
    [Activity(Theme = "@style/Login.Theme.Dark", MainLauncher = false, NoHistory = false, LaunchMode = LaunchMode.SingleTop, ConfigurationChanges = ConfigChanges.Orientation)]
    public class LoginView : MvxActivity<LoginViewModel>
    {
        /// <summary>
        /// When the activity is created.
        /// </summary>
        /// <param name="bundle">The bundle received as an argument.</param>
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            this.SetContentView(Resource.Layout.login_view);

            // Bindings added to this set take effect only when Apply is called at the end, so any
            // new binding must be added before that call.
            var set = this.CreateBindingSet<LoginView, LoginViewModel>();
            set.Bind(this.FindViewById<EditText>(Resource.Id.txt_user_name)).To(vm => vm.Username);
            
            set.Bind(this.FindViewById<TextInputLayout>(Resource.Id.txt_user_name_container)).For(v => v.Hint).To(vm => vm.TextSource).WithConversion("Language", "Username");
            
            // The password container's visibility follows ShowPassword through the Visibility
            // converter.
            set.Bind(this.FindViewById<TextInputLayout>(Resource.Id.txt_password_container)).For("Visibility").To(vm => vm.ShowPassword).WithConversion("Visibility");
            
            set.Bind(this.FindViewById<EditText>(Resource.Id.txt_password)).To(vm => vm.Password);

            set.Bind(this.FindViewById<TextInputLayout>(Resource.Id.txt_password_container)).For(v => v.Hint).To(vm => vm.TextSource).WithConversion("Language", "Password");

            // With no For, a Button binds its default target, its click, so tapping it runs Login.
            set.Bind(this.FindViewById<Button>(Resource.Id.button_signin)).To(vm => vm.Login);
            set.Bind(this.FindViewById<Button>(Resource.Id.button_signin)).For(v => v.Text).To(vm => vm.TextSource).WithConversion("Language", "SignIn");

            set.Bind(this.FindViewById<TextView>(Resource.Id.button_singup)).For(v => v.Text).To(vm => vm.TextSource).WithConversion("Language", "NoAccount");
            set.Bind(this.FindViewById<TextView>(Resource.Id.button_singup)).For("Click").To(vm => vm.GoToRegisterCommand);
            // The sign-up link can be hidden: its visibility follows ShowRegisterUser through the
            // Visibility converter.
            set.Bind(this.FindViewById<TextView>(Resource.Id.button_singup)).For("Visibility").To(vm => vm.ShowRegisterUser).WithConversion("Visibility");

            set.Apply();

            // KeepScreenOn stops the display from sleeping while this window is visible.
            this.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
        }

        /// <summary>
        /// When the back is pressed in the view.
        /// </summary>
        public override void OnBackPressed()
        {
            // Base is not called, so the activity is not finished. Starting the home launcher as a
            // new task moves the app to the background and leaves the login screen in place for
            // when the user returns.
            var homeIntent = new Intent(Intent.ActionMain);
            homeIntent.AddCategory(Intent.CategoryHome);
            homeIntent.SetFlags(ActivityFlags.NewTask);
            StartActivity(homeIntent);
        }
    }
}
