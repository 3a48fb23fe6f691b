/*
 * Launcher activity that shows the splash layout in portrait and is left out of the back history.
 * Its constructor points the dialog library at whichever activity MvvmCross reports as the current
 * top one.
 */
using Android.App;
using Android.Content.PM;
using MvvmCross;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Views;
using Acr.UserDialogs;
using Syletix.Claims.Core.Infrastructure.Services;
using Plugin.AudioRecorder;

namespace Syletix.Claims.Droid
{
    [Activity(Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true, ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashScreen : MvxSplashScreenActivity
    {
        public SplashScreen() : base(Resource.Layout.SplashScreen)
        {
            UserDialogs.Init(() => Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>().Activity);
        }
    }
}
