/*
 * Chooses the first screen. Devices that are not configured see the welcome flow; otherwise a
 * silent re-login with the stored credentials decides between the main screen and the login
 * screen. A background task reports the resulting user through a TaskCompletionSource, which the
 * startup path waits on.
 */
using Syletix.Claims.Core.Infrastructure.Services.Exceptions;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.ViewModels;
using Syletix.Claims.Core.Infrastructure.ViewModels.Setup;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Syletix.Claims.Core
{
    [MvvmCross.Preserve(AllMembers = true)]
    public class AppStart : MvxAppStart
    {
        private readonly IUserService _userService;


        public AppStart(
            IMvxApplication application, 
            IMvxNavigationService navigationService,
            IUserService userService
            ) : base(application, navigationService)
        {
            _userService = userService;
        }

        protected override Task NavigateToFirstViewModel(object hint = null)
        {
            try
            {
                // The configured preference defaults to false, so a fresh install always lands on
                // WelcomeViewModel.
                var configured = Preferences.Get("configured", false);
                if (!configured)
                    return NavigationService.Navigate<WelcomeViewModel>();

                var tcs = new TaskCompletionSource<Infrastructure.Services.Models.User.UserDto>();
                Task.Run(async () =>
                {
                    try
                    {
                        // Without internet the login call is skipped, but the finally block still
                        // reads the stored user, so a user saved earlier can reach the main screen
                        // offline.
                        if (Connectivity.NetworkAccess.Equals(NetworkAccess.Internet))
                            await _userService.Login(Preferences.Get("username", ""), await SecureStorage.GetAsync("password"));
                    }
                    catch (InvalidGrantException)
                    {
                        // Completing with null here makes the later TrySetResult a no-op, so
                        // rejected credentials lead to the login screen even when a user is still
                        // stored.
                        tcs.SetResult(null);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                    finally
                    {
                        var user = await _userService.Get();
                        tcs.TrySetResult(user);
                    }
                    
                });

                // Result blocks until the background task completes the source; any non-null user
                // opens the main screen.
                var alreadyLogged = tcs.Task.Result != null;
                if(alreadyLogged)
                    return NavigationService.Navigate<MainViewModel>();
            }
            catch (Exception)
            {
                return NavigationService.Navigate<LoginViewModel>();
            }
            
            return NavigationService.Navigate<LoginViewModel>();
        }
    }
}
