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

        [Fact]
        public async Task FormShowsConfiguredFieldsAndRefusesMissingRequiredOnes()
        {
            var elevators = Guid.Parse("c1000000-0000-0000-0000-000000000003");
            Store.Data.FieldConfiguration.AddRange(new[]
            {
                new FieldConfiguration(0, "Checked", 11, 3, 1, null, true, true, false, null),
                new FieldConfiguration(0, "Floor", 11, 4, 3, null, true, true, false, null),
                new FieldConfiguration(0, "Area", 11, 5, 4, null, true, true, false, null),
                new FieldConfiguration(0, "Seen at", 11, 7, 7, null, true, true, false, null),
                new FieldConfiguration(0, "Due", 11, 8, 8, null, true, true, true, null),
                new FieldConfiguration(0, "Hidden", 11, 9, 2, null, false, true, false, null),
                new FieldConfiguration(97, "Project", 11, null, null, null, false, false, false, elevators),
                new FieldConfiguration(117, "Odometer", 11, null, null, null, true, true, true, elevators),
            });
            var form = await Form("elev");
            Assert.Equal(new[] { 1, 3, 4, 5, 7, 8 }, form.CustomFields.Select(c => c.Field).OrderBy(f => f));
            Assert.False(form.ShowProject || form.CanEditProject);
            Assert.True(form.ShowAttendant && form.CanEditPetitioner && form.CanEditUrgencyLevel);
            Assert.Equal("Normal", form.SelectedUrgency.Description);
            Assert.False(form.ShowOdometerValue);

            var day = DateTime.Today.AddDays(2);
            Answers.Enqueue(day.ToString("yyyy-MM-dd"));
            Answers.Enqueue("08:15");
            await Run("run OnDatePickerCommand", "run OnTimePickerCommand");
            Assert.Equal((day.ToString("dd/MM/yyyy"), "08:15"), (form.Date, form.Time));

            // Each refusal names the first missing field, in the order the code checks them.
            async Task Refused(string message)
            {
                TakeOutput();
                await Run("run SaveCommand");
                Assert.Contains($"[toast] {message}", TakeOutput());
                Assert.Same(form, Console.Current);
            }
            await Run("set Date");
            await Refused("Required date is required.");
            await Run($"set Date {DateTime.Today:dd/MM/yyyy}", "set Time 00:00");
            await Refused("The required date cannot be earlier than the creation date.");
            await Run($"set Date {day:dd/MM/yyyy}", "set Time 08:15");
            await Refused("Asset is required.");
            await Find("FindEquipmentCommand", "Chiller 1");
            Assert.True(form.ShowOdometerValue);
            await Refused("Odometer value is required.");
            await Run("set OdometerValue 1200");
            await Refused("Due is required.");

            int Index(int field) => form.CustomFields.ToList().FindIndex(c => c.Field == field);
            Answers.Enqueue(day.ToString("yyyy-MM-dd"));
            form.CustomFieldDatePicker(Index(8));
            Answers.Enqueue(day.ToString("yyyy-MM-dd"));
            Answers.Enqueue("21:05");
            form.CustomFieldDatePicker(Index(7));
            await form.CustomFieldSetValidation(Index(3), true);
            form.CustomFields[Index(4)].Value = "3";
            form.CustomFields[Index(5)].Value = "12.5";
            await Run("run SaveCommand");
            await Screen<WorkRequestAllListViewModel>();

            var service = Mvx.IoCProvider.Resolve<IWorkRequestService>();
            var saved = await service.GetById((await service.GetAllList()).Single(i => i.Number == 0).Id);
            Assert.Equal(day.AddHours(8.25), saved.RequiredDate);
            Assert.Equal((1200d, "Chiller 1"), (saved.Reading, saved.Asset.Description));
            var values = saved.CustomFields.ToDictionary(c => c.Field, c => c.Value);
            Assert.Equal(day.ToString("yyyy-MM-dd 00:00:00:000"), values[8]);
            Assert.Equal(day.AddHours(21).AddMinutes(5).ToString("yyyy-MM-dd HH:mm:ss:fff"), values[7]);
            Assert.Equal(("true", "3", "12.5"), (values[3], values[4], values[5]));
        }

        [Fact]
        public async Task SavedRequestIsNumberedOnTheServerAndListedAfterSynchronization()
        {
            var form = await Form("air");
            await Find("FindEquipmentCommand", "Lobby lights");
            form.CustomFields.Single(c => c.Field == 1).Value = "555-0101";
            var shift = form.CustomFieldFindItem(form.CustomFields.ToList().FindIndex(c => c.Field == 2));
            await Screen<EntityFinderViewModel>();
            await Run("show", "run ItemSelectedCommand #Items.2");
            await shift;
            await Use<WorkRequestAlarmListViewModel>();
            await Run("run NewAlarmCommand", "set User Maria Perez", "set Phone 555-1234", "run SaveCommand");
            await Use<WorkRequestAttachmentsViewModel>();
            ((MediaImplementation)CrossMedia.Current).Answer = _ => File("quote");
            await Run("run PickFileCommand");
            await Use<WorkRequestViewModel>();
            await Run("run SaveCommand");
            var list = await Screen<WorkRequestAllListViewModel>();
            await WaitFor(() => list.Items?.FirstOrDefault()?.NumberString == "New");
            Assert.Empty(Store.Data.WorkRequests.Where(w => w.AssetId == 303 && w.Number > 105));

            await Run("run ForceSynchronizationCommand");
            var item = list.Items.Single(i => i.Number > 105);
            var server = Store.Data.WorkRequests.Single(w => w.Id == item.Id);
            Assert.Equal((item.Number, "Lobby lights", AirConditioning), (server.Number, server.Asset, server.CategoryId));
            Assert.Equal(new[] { "1:555-0101", "2:Night" }, server.CustomFields.Select(c => $"{c.Field}:{c.Value}").OrderBy(c => c));
            Assert.Equal(("Maria Perez", "555-1234"), (server.Alarms.Single().User, server.Alarms.Single().Phone));
            Assert.Equal("quote", System.Text.Encoding.UTF8.GetString(Store.Data.Files[server.Attachments.Single().Id]));

            // The attachment now comes from the server.
            await Run("show", $"run ItemSelectedCommand #Items.{list.Items.IndexOf(item)}");
            await (await Screen<WorkRequestRootViewModel>()).ShowInitialViewModelsCommand.ExecuteAsync(null);
            await Use<WorkRequestAttachmentsViewModel>();
            TakeOutput();
            await Run("run ItemSelectedCommand #Items.0");
            var path = TakeOutput().Split(": ").Last().Trim();
            Assert.Equal("quote", System.IO.File.ReadAllText(path));
        }

        [Fact]
        public async Task EntityFinderSearchesSelectsScansAndSelectsSeveral()
        {
            Store.Data.FieldConfiguration.Add(new FieldConfiguration(0, "Colours", 11, 6, 5, "Red;Green;Blue", true, true, true, null));
            var form = await Form("elev");

            await Run("run FindUrgencyCommand");
            var finder = await Screen<EntityFinderViewModel>();
            Assert.False(finder.ShowQRScanner);
            await Run("set SearchTerm urg");
            Assert.Equal("Urgent", finder.Items.Single().Description);
            await Run("show", "run ItemSelectedCommand #Items.0");
            await WaitFor(() => form.SelectedUrgency?.Description == "Urgent");

            await Run("run FindEquipmentCommand");
            finder = await Screen<EntityFinderViewModel>();
            Assert.True(finder.ShowQRScanner);
            Assert.Equal(new[] { "Chiller 1", "Lobby lights" }, finder.Items.Select(i => i.Description));
            var codes = new Queue<string>(new[] { "XX-99", "https://assets.example/a?key=LT-01" });
            MobileBarcodeScanner.Answer = _ => codes.Count > 0 ? codes.Dequeue() : null;
            await Run("run ScanQR");
            await WaitFor(() => form.SelectedAsset?.Description == "Lobby lights");
            Assert.Same(form, Console.Current);

            var colours = form.CustomFieldFindItem(form.CustomFields.ToList().FindIndex(c => c.Field == 6));
            finder = await Screen<EntityFinderViewModel>();
            await Run("show", "run EnterSelectMultipleCommand", "run ItemSelectedCommand #Items.0", "run ItemSelectedCommand #Items.1",
                "run ItemSelectedCommand #Items.1", "run ItemSelectedCommand #Items.2");
            Assert.Equal(new[] { "Blue", "Red" }, finder.SelectedItems.Select(v => v.Description));
            await Run("run ConfirmCommand");
            await colours;
            Assert.Equal(new[] { "Blue", "Red" }, form.CustomFields.Single(c => c.Field == 6).Values.Select(v => v.Description));
        }
    }
}
