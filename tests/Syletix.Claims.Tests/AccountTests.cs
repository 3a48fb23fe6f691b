using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.ViewModels;
using Syletix.Claims.Core.Infrastructure.ViewModels.Common;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest.List;
using Xamarin.Essentials;
using Xunit;

namespace Syletix.Claims.Tests
{
    public class AccountTests : HostTest
    {
        private async Task OpenAccount()
        {
            await SignIn();
            await Run("run NavigateToAccountCommand");
            Assert.NotNull(Current<AccountViewModel>());
            TakeOutput();
        }

        [Fact]
        public async Task MainShellOpensItsThreeTabs()
        {
            await SignIn();
            await Run("run NavigateToHomeCommand");
            Assert.NotNull(Current<WorkRequestListRootViewModel>());
            await Run("back", "run NavigateToSyncronizationCommand");
            Assert.NotNull(Current<SynchronizationViewModel>());
            await Run("back", "run NavigateToAccountCommand");
            Assert.NotNull(Current<AccountViewModel>());
        }

        [Fact]
        public async Task SignOutAsksThenClearsSessionAndReturnsToSignIn()
        {
            await OpenAccount();
            Answers.Enqueue("no");
            await Run("run SignOut");
            Assert.NotNull(Current<AccountViewModel>());

            Answers.Enqueue("yes");
            await Run("run SignOut");
            await WaitFor(() => Current<LoginViewModel>() != null);
            Assert.Null(await Mvx.IoCProvider.Resolve<IUserService>().Get());
            Assert.Null(await SecureStorage.GetAsync("password"));
            Assert.Null(Preferences.Get("token", null));
            Assert.Equal(ApiUrl, Preferences.Get("apiUrl", null));

            // Still configured, but no longer signed in.
            StartApp();
            Assert.NotNull(Current<LoginViewModel>());
        }

        [Fact]
        public async Task SignOutClearsTheCredentialsEvenWhenTheServerIsDown()
        {
            await OpenAccount();
            await Server.StopAsync();
            Answers.Enqueue("yes");
            await Run("run SignOut");
            Assert.Contains("[alert] Error", TakeOutput());
            Assert.Null(await SecureStorage.GetAsync("password"));
            Assert.Null(Preferences.Get("token", null));
        }

        [Fact]
        public async Task AccountShowsVersionAndOpensLinks()
        {
            await OpenAccount();
            Assert.Equal($"Version {AppInfo.VersionString} ({AppInfo.BuildString})", Current<AccountViewModel>().Version);

            lock (Browser.Opened) Browser.Opened.Clear();
            lock (Launcher.Opened) Launcher.Opened.Clear();
            await Run("run GoToSyletixWeb", "run GoToHelp", "run ContactUs", "run SearchUpdates");
            Assert.Equal(new[] { "https://www.claims-company.example/", "http://help.claims-company.example/",
                "https://www.claims-company.example/contacto/" }, Browser.Opened);
            Assert.Equal(new[] { "market://details?id=com.example.claims" }, Launcher.Opened);
        }

        [Fact]
        public async Task LegendListsItsReferences()
        {
            await OpenAccount();
            await Run("run ShowReferences");
            var items = Current<ReferenceFinderViewModel>().Items;
            Assert.Equal("SNPOF", string.Concat(items.Select(i => i.Symbol)));
            Assert.All(items, i => Assert.False(string.IsNullOrEmpty(i.Description)));
            await Run("run Close");
            Assert.NotNull(Current<AccountViewModel>());
        }

        [Fact]
        public async Task DiagnosticsUploadTheDatabaseOncePerFourHours()
        {
            await OpenAccount();
            await Run("run SendDiagnostic");
            Assert.Contains("[toast] Diagnostics sent.", TakeOutput());
            var received = Assert.Single(Store.Diagnostics);
            Assert.Equal(1, received.UserId);
            using (var zip = new ZipArchive(new MemoryStream(received.File)))
                Assert.True(Assert.Single(zip.Entries).Length > 0);

            await Run("run SendDiagnostic");
            Assert.Contains("already sent in the last 4 hours", TakeOutput());
            Assert.Single(Store.Diagnostics);
        }
    }
}
