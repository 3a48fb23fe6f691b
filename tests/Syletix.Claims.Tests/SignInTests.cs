using System.Linq;
using System.Threading.Tasks;
using ClaimsApi;
using MvvmCross;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.ViewModels;
using Syletix.Claims.Core.Infrastructure.ViewModels.Setup;
using Xunit;

namespace Syletix.Claims.Tests
{
    public class SignInTests : HostTest
    {
        [Fact]
        public async Task FirstRunKeepsLoginConfigurationAndNextStartGoesToSignIn()
        {
            Assert.NotNull(Current<WelcomeViewModel>());
            Store.Data.LoginConfiguration = new LoginConfiguration(false);
            await Run("run GoToNextStep");
            Assert.False(Current<LoginViewModel>().ShowRegisterUser);

            StartApp();
            Assert.NotNull(Current<LoginViewModel>());
        }

        [Fact]
        public async Task RightPasswordReachesMainAndRestartSignsInAgain()
        {
            // A token of under a minute is renewed at each use, as an expired one is at a restart.
            Store.Data.TokenLifetimeSeconds = 30;
            await SignIn();
            Assert.NotNull(Current<MainViewModel>());
            Assert.Equal("admin", (await Mvx.IoCProvider.Resolve<IUserService>().Get()).UserName);

            StartApp();
            Assert.NotNull(Current<MainViewModel>());

            // A password changed on the server sends the next start to sign-in.
            Store.Data.Users.First(u => u.Username == "admin").Password = "changed";
            StartApp();
            Assert.NotNull(Current<LoginViewModel>());
        }

        [Fact]
        public async Task SignInRefusesEmptyFieldsAndWrongPassword()
        {
            await Run("run GoToNextStep");
            Assert.True(Current<LoginViewModel>().ShowRegisterUser);
            TakeOutput();

            await Run("run Login");
            Assert.Contains("[toast] Username is required.", TakeOutput());
            await Run("set Username admin", "run Login");
            Assert.Contains("[toast] Password is required.", TakeOutput());
            await Run("set Password wrong", "run Login");
            Assert.Contains("[toast] Incorrect username or password.", TakeOutput());
            Assert.NotNull(Current<LoginViewModel>());
        }

        [Fact]
        public async Task RegisterRefusesThenNewAccountSignsIn()
        {
            await Run("run GoToNextStep", "run GoToRegisterCommand", "set Username mrossi", "set Password pw1");
            TakeOutput();

            await Run("run SignupCommand");
            Assert.Contains("[toast] Confirm password is required.", TakeOutput());
            await Run("set ConfirmPassword pw2", "run SignupCommand");
            Assert.Contains("[toast] The passwords do not match.", TakeOutput());
            await Run("set ConfirmPassword pw1", "run SignupCommand");
            Assert.Contains("[toast] Names is required.", TakeOutput());
            Assert.DoesNotContain(Store.Data.Users, u => u.Username == "mrossi");

            await Run("set Names Mario", "set Lastname Rossi", "set Document 123", "run SignupCommand");
            Assert.NotNull(Current<LoginViewModel>());
            await Run("set Username mrossi", "set Password pw1", "run Login");
            Assert.NotNull(Current<MainViewModel>());
            Assert.Equal("mrossi", (await Mvx.IoCProvider.Resolve<IUserService>().Get()).UserName);
        }
    }
}
