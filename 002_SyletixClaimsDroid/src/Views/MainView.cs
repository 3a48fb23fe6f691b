/*
 * Main activity that hosts the app's screens behind a bottom navigation bar. OnCreate sets up
 * several libraries and the layout, then localizes the tab titles. It binds three ICommand
 * properties to view-model navigation commands, schedules a synchronization worker and opens a
 * first tab. Every tab change, including the first one, goes through LoadFragment, which runs the
 * matching command. That means the bindings must be applied before LoadFragment is called, or the
 * commands are null and nothing opens. New intents, activity results and permission results are
 * passed on to Shiny, and permission results to Xamarin.Essentials as well.
 */
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Google.Android.Material.BottomNavigation;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.ViewModels;
using AndroidX.Fragment.App;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using Shiny;
using Xamarin.Essentials;
using Shiny.Notifications;
using Syncfusion.Licensing;
using Acr.UserDialogs;
using Android.Views;
using MvvmCross.Platforms.Android;

namespace Syletix.Claims.Droid.Views
{
    /// <summary>
    /// SingleTop means a new launch while this activity is on top arrives through OnNewIntent
    /// rather than as a second instance. Rotation and size changes are listed, so they do not
    /// recreate it.
    /// </summary>
    [Activity(Label = "syletix-claims", ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation, Theme = "@style/AppTheme", MainLauncher = false, LaunchMode = Android.Content.PM.LaunchMode.SingleTop)]
    public class MainView : MvxActivity<MainViewModel>
    {
        private BottomNavigationView bottomNavigation;

        /// <summary>
        /// Bound below to NavigateToSyncronizationCommand and run for the synchronization tab.
        /// </summary>
        public ICommand GoToBookingCommand { get; set; }
        public ICommand GoToPromotionsCommand { get; set; }
        public ICommand GoToHomeCommand { get; set; }
        public ICommand GoToAccountCommand { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Essentials has to be initialized here because Preferences is read later in this
            // method.
            Xamarin.Essentials.Platform.Init(Application);
            UserDialogs.Init(() => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity);

            //Syncfusion license key
            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");

            // Create your application here
            SetContentView(Resource.Layout.MainView);

            #region NAVIGATION

            bottomNavigation = FindViewById<BottomNavigationView>(Resource.Id.bottomNavigation);

            // Every tab the user selects goes to LoadFragment with the tapped item's id.
            bottomNavigation.ItemSelected += BottomNavigation_NavigationItemSelected;

            // Titles are replaced with localized texts at runtime, overriding whatever the menu
            // layout holds.
            bottomNavigation.Menu.FindItem(Resource.Id.nav_requests).SetTitle(AppResources.Requests);
            bottomNavigation.Menu.FindItem(Resource.Id.nav_synchronization).SetTitle(AppResources.Synchronization);
            bottomNavigation.Menu.FindItem(Resource.Id.nav_account).SetTitle(AppResources.AccountIcon);

            var set = this.CreateBindingSet<MainView, MainViewModel>();

            // The view's command properties are the binding targets, so LoadFragment can reach
            // view-model commands without knowing the view model.
            set.Bind(this).For(v => v.GoToHomeCommand).To(vm => vm.NavigateToHomeCommand);
            set.Bind(this).For(v => v.GoToBookingCommand).To(vm => vm.NavigateToSyncronizationCommand);
            set.Bind(this).For(v => v.GoToAccountCommand).To(vm => vm.NavigateToAccountCommand);
            
            // Must run before the first LoadFragment call below; until now the three command
            // properties are null.
            set.Apply();

            #endregion
            
            #region Scheduled Synchronization

            //Schedule a new synchronization
            Services.Worker.SynchronizationWorker.Schedule();

            #endregion

            #region Navegacion entre vistas / Cargar primer fragmento

            // load 1st fragment by default
            if (Preferences.Get("firstNavigate", true))
            {
                // On the very first launch the "firstNavigate" preference is missing, so it reads
                // true. The app then opens synchronization, marks that tab checked (which, unlike
                // SelectedItemId, does not run the attached handler again) and stores false, so
                // every later launch opens the requests screen instead.
                LoadFragment(Resource.Id.nav_synchronization);
                bottomNavigation.Menu.FindItem(Resource.Id.nav_synchronization).SetChecked(true);
                Preferences.Set("firstNavigate", false);
            }
            else
            {
                // Not the first launch, so the requests tab's command opens the home screen.
                LoadFragment(Resource.Id.nav_requests);
            }

            #endregion
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            // Passes the intent on to Shiny, which SingleTop makes necessary for relaunches that
            // reach this existing instance.
            this.ShinyOnNewIntent(intent);
        }
        

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            var id = item.ItemId;

            // Home is the action bar's up arrow that fragments such as the account view turn on;
            // it acts as back.
            if (id == Android.Resource.Id.Home)
            {
                this.OnBackPressed();
                return true;
            }

            return base.OnOptionsItemSelected(item);
        }

        #region Manejo de la navegación entre pestañas

        private void BottomNavigation_NavigationItemSelected(object sender, Google.Android.Material.Navigation.NavigationBarView.ItemSelectedEventArgs e)
        {
	        LoadFragment(e.Item.ItemId);
        }

        /// <summary>
        /// Ids other than the three tabs are ignored. A command that is null or whose CanExecute
        /// returns false also does nothing, so no screen changes.
        /// </summary>
        private void LoadFragment(int id)
        {
            switch (id)
            {

                case Resource.Id.nav_requests:
                    if (GoToHomeCommand != null && GoToHomeCommand.CanExecute(null))
                    {
                        GoToHomeCommand.Execute(null);
                    }
                    break;
                case Resource.Id.nav_synchronization:
                    if (GoToBookingCommand != null && GoToBookingCommand.CanExecute(null))
                    {
                        GoToBookingCommand.Execute(null);
                    }
                    break;
                case Resource.Id.nav_account:
                    if (GoToAccountCommand != null && GoToAccountCommand.CanExecute(null))
                    {
                        GoToAccountCommand.Execute(null);
                    }
                    
                    break;
            }
        }

        #endregion

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            this.ShinyOnActivityResult(requestCode, resultCode, data);
        }
        
        /// <summary>
        /// Results go to Essentials first, then to the base activity, then to Shiny.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            this.ShinyOnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        /// <summary>
        /// Only calls the base behaviour; the up arrow above also ends here.
        /// </summary>
        public override void OnBackPressed()
        {
            base.OnBackPressed();
        }
    }
}
