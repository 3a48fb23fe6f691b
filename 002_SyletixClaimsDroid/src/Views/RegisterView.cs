/*
 * Presents the sign-up form as an MvvmCross activity bound to RegisterViewModel. OnCreate
 * initialises Xamarin.Essentials and inflates the layout. In one binding set it then links each
 * input to its view-model property, each container's hint to a localized text taken from
 * TextSource, and the sign-up and sign-in controls to their commands. The password and
 * confirm-password containers share the ShowPassword flag, and the email container has its own
 * ShowEmail flag. Back does not pop the activity; it runs the same command as the sign-in link.
 */
namespace Syletix.Claims.Droid.Views
{
    using Android.App;
    using Android.Content.PM;
    using Android.Widget;
    using Google.Android.Material.TextField;
    using MvvmCross.Binding.BindingContext;
    using MvvmCross.Platforms.Android.Views;
    using Syletix.Claims.Core.Infrastructure.ViewModels;
    using Android.Views;
    using Xamarin.Essentials;

    /// <summary>
    /// NoHistory is true, so once the user leaves this screen it is dropped from the back stack and
    /// back cannot return to it.
    /// </summary>
    [Activity(Theme = "@style/Login.Theme.Dark", MainLauncher = false, NoHistory = true, LaunchMode = LaunchMode.SingleTop, ConfigurationChanges = ConfigChanges.Orientation)]
    public class RegisterView : MvxActivity<RegisterViewModel>
    {
        /// <summary>
        /// When the activity is created.
        /// </summary>
        /// <param name="bundle">The bundle received as an argument.</param>
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
                       
            // Xamarin.Essentials needs Platform.Init with the application before any of its APIs
            // are used by this activity or its view model.
            Platform.Init(this.Application);
            this.SetContentView(Resource.Layout.register_view);
                   
            var set = this.CreateBindingSet<RegisterView, RegisterViewModel>();
            // Each input is bound two-way by default, so the view model sees the text as it is
            // typed.
            set.Bind(this.FindViewById<EditText>(Resource.Id.txt_user_name)).To(vm => vm.Username);            
            set.Bind(this.FindViewById<TextInputLayout>(Resource.Id.txt_user_name_container)).For(v => v.Hint).To(vm => vm.TextSource).WithConversion("Language", "Username");
            
            set.Bind(this.FindViewById<EditText>(Resource.Id.txt_password)).To(vm => vm.Password);
            set.Bind(this.FindViewById<TextInputLayout>(Resource.Id.txt_password_container)).For(v => v.Hint).To(vm => vm.TextSource).WithConversion("Language", "Password");
            set.Bind(this.FindViewById<TextInputLayout>(Resource.Id.txt_password_container)).For("Visibility").To(vm => vm.ShowPassword).WithConversion("Visibility");
            
            set.Bind(this.FindViewById<EditText>(Resource.Id.txt_confirm_password)).To(vm => vm.ConfirmPassword);
            // The confirm-password container follows the same ShowPassword flag as the password
            // container, so the two appear and hide together.
            set.Bind(this.FindViewById<TextInputLayout>(Resource.Id.txt_confirm_password_container)).For("Visibility").To(vm => vm.ShowPassword).WithConversion("Visibility");
            set.Bind(this.FindViewById<TextInputLayout>(Resource.Id.txt_confirm_password_container)).For(v => v.Hint).To(vm => vm.TextSource).WithConversion("Language", "ConfirmPassword");

            set.Bind(this.FindViewById<EditText>(Resource.Id.txt_names)).To(vm => vm.Names);
            set.Bind(this.FindViewById<TextInputLayout>(Resource.Id.txt_names_container)).For(v => v.Hint).To(vm => vm.TextSource).WithConversion("Language", "Names");

            set.Bind(this.FindViewById<EditText>(Resource.Id.txt_last_name)).To(vm => vm.Lastname);
            set.Bind(this.FindViewById<TextInputLayout>(Resource.Id.txt_last_name_container)).For(v => v.Hint).To(vm => vm.TextSource).WithConversion("Language", "Lastname");
            
            set.Bind(this.FindViewById<EditText>(Resource.Id.txt_document)).To(vm => vm.Document);
            set.Bind(this.FindViewById<TextInputLayout>(Resource.Id.txt_document_container)).For(v => v.Hint).To(vm => vm.TextSource).WithConversion("Language", "Document");

            set.Bind(this.FindViewById<EditText>(Resource.Id.txt_email)).To(vm => vm.Email);
            set.Bind(this.FindViewById<TextInputLayout>(Resource.Id.txt_email_container)).For(v => v.Hint).To(vm => vm.TextSource).WithConversion("Language", "Email");
            // Of the contact fields, only the email container has a visibility binding, which
            // follows ShowEmail.
            set.Bind(this.FindViewById<TextInputLayout>(Resource.Id.txt_email_container)).For("Visibility").To(vm => vm.ShowEmail).WithConversion("Visibility");
            
            set.Bind(this.FindViewById<EditText>(Resource.Id.txt_phone)).To(vm => vm.Phone);
            set.Bind(this.FindViewById<TextInputLayout>(Resource.Id.txt_phone_container)).For(v => v.Hint).To(vm => vm.TextSource).WithConversion("Language", "Phone");

            // button_singup is bound twice. This binding has no For, so it takes the default click
            // target and runs SignupCommand; a later binding sets the button's text.
            set.Bind(this.FindViewById<Button>(Resource.Id.button_singup)).To(vm => vm.SignupCommand);
            // The sign-in link is a TextView, so its click is bound by the event name Click and
            // not through a default target.
            set.Bind(this.FindViewById<TextView>(Resource.Id.button_signin)).For("Click").To(vm => vm.GoToLoginCommand);
            set.Bind(this.FindViewById<TextView>(Resource.Id.button_singup)).For(v => v.Text).To(vm => vm.TextSource).WithConversion("Language", "SignUp");
            set.Bind(this.FindViewById<TextView>(Resource.Id.button_signin)).For(v => v.Text).To(vm => vm.TextSource).WithConversion("Language", "AlreadyMember");
            // Apply comes after every Bind call; a binding added after this line would not take
            // effect.
            set.Apply();

            // KeepScreenOn stops the display from sleeping while the form is shown.
            this.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
        }

        /// <summary>
        /// When the back is pressed in the view.
        /// </summary>
        public override void OnBackPressed()
        {
            // Base is not called, so back never finishes the activity directly. Leaving the screen
            // is handled by GoToLoginCommand, the same command as the sign-in link.
            this.ViewModel.GoToLoginCommand.Execute();
        }
    }
}
