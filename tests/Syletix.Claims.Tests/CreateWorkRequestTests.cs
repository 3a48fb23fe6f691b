using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ClaimsApi;
using MvvmCross;
using MvvmCross.ViewModels;
using Plugin.Media;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models.FieldConfiguration;
using Syletix.Claims.Core.Infrastructure.ViewModels.Common;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest.List;
using Syletix.Claims.Host;
using Xamarin.Essentials;
using Xunit;
using ZXing.Mobile;

namespace Syletix.Claims.Tests
{
    public class CreateWorkRequestTests : HostTest
    {
        private static readonly Guid AirConditioning = Guid.Parse("c1000000-0000-0000-0000-000000000002");

        private async Task<T> Use<T>() where T : class, IMvxViewModel
        {
            await Run($"use {HostSetup.Navigation.OpenViewModels.ToList().FindLastIndex(vm => vm is T)}");
            return Current<T>();
        }

        private async Task<T> Screen<T>() where T : class, IMvxViewModel
        {
            await WaitFor(() => Current<T>() != null);
            return Current<T>();
        }

        /// <summary>Signs in, waits for the first sync, opens the lists and taps "new" on the All tab.</summary>
        private async Task NewRequest()
        {
            await SignIn();
            await Run("run NavigateToHomeCommand");
            await WaitFor(() => new[] { "WorkRequestService", "CategoryService", "AssetService", "FieldConfigurationService" }.All(Preferences.ContainsKey));
            await Current<WorkRequestListRootViewModel>().ShowInitialViewModelsCommand.ExecuteAsync(null);
            await WaitFor(() => Current<WorkRequestAllListViewModel>()?.User != null);
            await Run("run NewWorkRequestCommand");
        }

        /// <summary>Picks the category found by the search, opens the root's tabs and shows the form.</summary>
        private async Task<WorkRequestViewModel> Form(string category)
        {
            await NewRequest();
            await Run($"set SearchTerm {category}", "show", "run ItemSelectedCommand #Items.0");
            await (await Screen<WorkRequestRootViewModel>()).ShowInitialViewModelsCommand.ExecuteAsync(null);
            return await Use<WorkRequestViewModel>();
        }

        /// <summary>Runs a finder command of the form and taps the item described as given.</summary>
        private async Task Find(string command, string item)
        {
            await Run($"run {command}");
            var finder = await Screen<EntityFinderViewModel>();
            await Run("show", $"run ItemSelectedCommand #Items.{finder.Items.ToList().FindIndex(i => i.Description == item)}");
        }

        private string File(string text)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public async Task NewRequestGoesThroughCategoryAndLocationPickersToTheRoot()
        {
            Store.Data.SystemConfiguration.Add(new SystemConfiguration(77, true, "1"));
            Store.Data.SystemConfiguration.RemoveAll(s => s.SystemParameterId == 77 && !s.Enabled);
            Store.Data.Categories.Add(new Category(Guid.NewGuid(), Guid.Parse("c1000000-0000-0000-0000-000000000001"), 4, "Help desk", true, "https://help.example/claims", false, false, false, false, null, new List<CategoryDetail>()));
            await NewRequest();

            var picker = await Screen<WorkRequestCategoryViewModel>();
            Assert.Equal(new[] { 4 }, picker.Items.Select(c => c.Children.Count));
            await Run("set SearchTerm help", "show", "run ShowDescriptionCommand #0", "run ItemSelectedCommand #0");
            Assert.Contains("https://help.example/claims", Browser.Opened);
            Assert.Contains("[alert] Help desk", TakeOutput());
            Assert.Same(picker, Console.Current);

            await Run("set SearchTerm AIR", "show", "run ItemSelectedCommand #0");
            var layouts = await Screen<LayoutViewModel>();
            await WaitFor(() => layouts.Initialized);
            Assert.Equal("Main plant", layouts.Items.Single().Description);
            Assert.Equal(new[] { "Building A", "Building B" }, layouts.Items[0].Children.Select(l => l.Description));
            await Run("set SearchTerm building b", "show", "run ItemSelectedCommand #0");

            var request = (await Screen<WorkRequestRootViewModel>()).WorkRequest;
            Assert.True(request.IsNew);
            Assert.Equal("Building B", request.Layout.Description);
            Assert.Equal(AirConditioning, request.Category.Id);
            Assert.Equal(new[] { 1, 2, 3 }, request.Category.UrgencyLevels.Select(u => u.Id).OrderBy(i => i));
            Assert.Equal(new[] { 10, 11 }, request.Category.Projects.Select(u => u.Id).OrderBy(i => i));
            Assert.Equal(30, request.Category.AssetTypes.Single().Id);
            Assert.Equal(2, request.Category.Layout.Count);
        }
    }
}
