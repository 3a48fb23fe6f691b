using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ClaimsApi;
using MvvmCross;
using MvvmCross.ViewModels;
using Plugin.AudioRecorder;
using Plugin.Media;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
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
        private async Task<T> Screen<T>() where T : class, IMvxViewModel
        {
            await WaitFor(() => Current<T>() != null);
            return Current<T>();
        }

        private async Task NewRequest()
        {
            await OpenLists();
            await Run("run NewWorkRequestCommand");
        }

        /// <summary>The form of a new request; without a location the seed's location sheet is turned off.</summary>
        private async Task<WorkRequestViewModel> Form(string category, string location = null)
        {
            if (location == null)
            {
                Store.Data.SystemConfiguration.RemoveAll(s => s.SystemParameterId == 77);
                Store.Data.SystemConfiguration.Add(new SystemConfiguration(77, false, "0"));
            }
            await NewRequest();
            await Run($"set SearchTerm {category}", "show", "run ItemSelectedCommand #0");
            if (location != null)
            {
                await WaitFor(() => Current<LayoutViewModel>()?.Initialized == true);
                await Run($"set SearchTerm {location}", "show", "run ItemSelectedCommand #0");
            }
            await (await Screen<WorkRequestRootViewModel>()).ShowInitialViewModelsCommand.ExecuteAsync(null);
            return await Use<WorkRequestViewModel>();
        }

        private async Task Find(string command, string item)
        {
            await Run($"run {command}");
            var finder = await Screen<EntityFinderViewModel>();
            await Run("show", $"run ItemSelectedCommand #Items.{finder.Items.ToList().FindIndex(i => i.Description == item)}");
        }

        private async Task<WorkRequestDto> Save(bool asset = true)
        {
            await Use<WorkRequestViewModel>();
            if (asset)
                await Find("FindEquipmentCommand", "Lobby lights");
            await Run("run SaveCommand");
            await Screen<WorkRequestAllListViewModel>();
            var service = Mvx.IoCProvider.Resolve<IWorkRequestService>();
            return await service.GetById((await service.GetAllList()).Single(i => i.Number == 0).Id);
        }

        private static string File(string text)
        {
            var path = Path.GetTempFileName();
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        /// <summary>The tree rows of the last show: indent, expander and description.</summary>
        private string[] Rows() => Regex.Matches(TakeOutput().Split("== ").Last(), @"#\d+ ( *(?:\[[+-]\] )?)\w+ \{ .*?Description=(.*?), \w+=")
            .Select(m => m.Groups[1].Value + m.Groups[2].Value).ToArray();

        private static FieldConfiguration Field(int field, int? custom, int? type, bool view, bool required, bool elevators = false)
            => new(field, "F" + custom, 11, custom, type, "Red;Green;Blue", view, view, required, elevators ? Guid.Parse("c1000000-0000-0000-0000-000000000003") : null);

        /// <summary>Runs the test with the device set to the given culture.</summary>
        private static async Task Under(string name, Func<Task> test)
        {
            var (culture, fallback) = (CultureInfo.CurrentCulture, CultureInfo.DefaultThreadCurrentCulture);
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = new CultureInfo(name);
            try { await test(); }
            finally { (CultureInfo.CurrentCulture, CultureInfo.DefaultThreadCurrentCulture) = (culture, fallback); }
        }

        [Fact]
        public async Task NewRequestPicksItsCategoryAndLocationFromTheirTrees()
        {
            Store.Data.Categories.Add(new Category(Guid.NewGuid(), Guid.Parse("c1000000-0000-0000-0000-000000000001"), 4, "Help desk", true, "https://help.example/x", false, false, false, false, null, new List<CategoryDetail>()));
            await NewRequest();

            var picker = await Screen<WorkRequestCategoryViewModel>();
            await Run("show");
            Assert.Equal(new[] { "[+] Building services" }, Rows());
            await Run("expand 0");
            Assert.Equal(new[] { "[-] Building services", "      Air conditioning", "      Elevators", "      Lighting", "      Help desk" }, Rows());

            // A held row shows its description; a link category opens its page and the sheet stays.
            await Run("run ShowDescriptionCommand #Items.4", "run ItemSelectedCommand #Items.4");
            Assert.Contains("https://help.example/x", Browser.Opened);
            Assert.Contains("[alert] Help desk", TakeOutput());
            Assert.Same(picker, Console.Current);

            // A search's matches replace the rows; clearing it shows the tree again.
            await Run("set SearchTerm elev", "show");
            Assert.Equal(new[] { "    Elevators" }, Rows());
            await Run("set SearchTerm", "show", "expand 0", "run ItemSelectedCommand #Items.2");

            var layouts = await Screen<LayoutViewModel>();
            await WaitFor(() => layouts.Initialized);
            await Run("show", "expand 0", "expand 1");
            Assert.Equal(new[] { "[-] Main plant", "  [-] Building A", "        Building A, floor 1" }, Rows());
            await Run("expand 0");
            Assert.Equal(new[] { "[+] Main plant" }, Rows());
            await Run("expand 0", "run ItemSelectedCommand #Items.2");

            var request = (await Screen<WorkRequestRootViewModel>()).WorkRequest;
            Assert.Equal((true, "Building A, floor 1", "Elevators"), (request.IsNew, request.Layout.Description, request.Category.Description));
            Assert.Equal((2, 3, 1, 1), (request.Category.Layout.Count, request.Category.UrgencyLevels.Count, request.Category.Projects.Count, request.Category.AssetTypes.Count));
        }

        [Fact]
        public async Task FormShowsConfiguredFieldsAndRefusesMissingRequiredOnes()
        {
            Store.Data.FieldConfiguration.AddRange(new[] { Field(0, 3, 1, true, false), Field(0, 7, 7, true, false), Field(0, 8, 8, true, true),
                Field(0, 9, 2, false, false), Field(97, null, null, false, false, true), Field(117, null, null, true, true, true) });
            var form = await Form("elev");
            Assert.Equal(new[] { 1, 3, 7, 8 }, form.CustomFields.Select(c => c.Field).OrderBy(f => f));
            Assert.False(form.ShowProject || form.CanEditProject || form.ShowOdometerValue);
            Assert.Equal("Normal", form.SelectedUrgency.Description);

            var day = DateTime.Today.AddDays(2);
            foreach (var answer in new[] { $"{day:yyyy-MM-dd}", "08:15", $"{day:yyyy-MM-dd}" })
                Answers.Enqueue(answer);
            await Run("run OnDatePickerCommand", "run OnTimePickerCommand");
            Assert.Equal(($"{day:dd/MM/yyyy}", "08:15"), (form.Date, form.Time));

            async Task Refused(string field, params string[] lines)
            {
                await Run(lines);
                TakeOutput();
                await Run("run SaveCommand");
                Assert.Contains($"[toast] {field} is required.", TakeOutput());
            }
            await Refused("Required date", "set Date");
            await Refused("Asset", $"set Date {day:dd/MM/yyyy}");
            await Find("FindEquipmentCommand", "Chiller 1");
            Assert.True(form.ShowOdometerValue);
            await Refused("Odometer value");
            await Refused("F8", "set OdometerValue 1200");

            await Run($"run CustomFieldDatePicker {form.CustomFields.ToList().FindIndex(c => c.Field == 8)}");
            var saved = await Save(false);
            Assert.Equal((day.AddHours(8.25), 1200d, "Chiller 1"), (saved.RequiredDate, saved.Reading, saved.Asset.Description));
            Assert.Equal($"{day:yyyy-MM-dd} 00:00:00:000", saved.CustomFields.Single(c => c.Field == 8).Value);
        }

        [Fact]
        public async Task SavedRequestIsNumberedOnTheServerAndListedAfterSynchronization()
        {
            var form = await Form("air", "building b");
            // Each type of custom field, filled as its row on the form fills it.
            int Index(int field) => form.CustomFields.ToList().FindIndex(c => c.Field == field);
            foreach (var answer in new[] { "2026-03-01", "2026-03-02", "07:45" })
                Answers.Enqueue(answer);
            await Run($"set CustomFields.{Index(1)}.Value 555-0101", $"set CustomFields.{Index(11)}.Value 3", $"set CustomFields.{Index(12)}.Value 21.5",
                $"run CustomFieldSetValidation {Index(10)} true", $"run CustomFieldDatePicker {Index(14)}", $"run CustomFieldDatePicker {Index(15)}",
                $"run CustomFieldFindItem {Index(2)}", "show", "run ItemSelectedCommand #Items.2",
                $"run CustomFieldFindItem {Index(13)}", "run EnterSelectMultipleCommand", "show", "run ItemSelectedCommand #Items.0", "run ItemSelectedCommand #Items.2", "run ConfirmCommand");
            await Use<WorkRequestAlarmListViewModel>();
            await Run("run NewAlarmCommand", "set User Maria Perez", "run SaveCommand");
            await Use<WorkRequestAttachmentsViewModel>();
            ((MediaImplementation)CrossMedia.Current).Answer = _ => File("quote");
            await Run("run PickFileCommand");
            await Save();
            Assert.DoesNotContain(Store.Data.WorkRequests, w => w.Number > 105);

            await Run("run ForceSynchronizationCommand");
            var item = Current<WorkRequestAllListViewModel>().Items.Single(i => i.Number > 105);
            var server = Store.Data.WorkRequests.Single(w => w.Id == item.Id);
            Assert.Equal((item.Number, "Lobby lights", "Air conditioning", "Maria Perez"), (server.Number, server.Asset, server.Category, server.Alarms.Single().User));
            Assert.Equal(Guid.Parse("a1000000-0000-0000-0000-000000000003"), server.LayoutId);
            Assert.Equal(new Dictionary<int, string> { [1] = "555-0101", [2] = "Night", [10] = "true", [11] = "3", [12] = "21.5", [13] = "Leak;Noise",
                [14] = "2026-03-01 00:00:00:000", [15] = "2026-03-02 07:45:00:000" }, server.CustomFields.ToDictionary(c => c.Field, c => c.Value));
            Assert.Equal("quote", System.Text.Encoding.UTF8.GetString(Store.Data.Files[server.Attachments.Single().Id]));
        }

        [Fact]
        public async Task DatesArePickedAndSavedUnderFinnishSeparatorsAndWithoutATime() => await Under("fi-FI", async () =>
        {
            Store.Data.FieldConfiguration.Add(Field(0, 7, 7, true, false));
            Store.Data.WorkRequests.Single(w => w.Id == 1005).CustomFields.Add(new CustomField(1005, 11, 7, 7, "2026-01-05 09:30:00:000"));
            await Form("elev");
            var day = DateTime.Today.AddDays(2);
            foreach (var answer in new[] { $"{day:yyyy-MM-dd}", $"{day:yyyy-MM-dd}", $"{day:yyyy-MM-dd}", "" })
                Answers.Enqueue(answer);
            await Run("run OnDatePickerCommand");
            Assert.Equal(day, (await Save()).RequiredDate?.Date);

            // Request 105 has no required date: a date alone is saved at midnight.
            // The list takes in the saved request (newest first) before its rows are counted.
            var list = Current<WorkRequestAllListViewModel>();
            await WaitFor(() => list.Items.Any(i => i.Number == 0));
            await Run("show", $"run ItemSelectedCommand #Items.{list.Items.ToList().FindIndex(i => i.Id == 1005)}");
            await (await Screen<WorkRequestRootViewModel>()).ShowInitialViewModelsCommand.ExecuteAsync(null);
            var form = await Use<WorkRequestViewModel>();
            await Run("run OnDatePickerCommand", $"run CustomFieldDatePicker {form.CustomFields.ToList().FindIndex(c => c.Field == 7)}", "run SaveCommand");
            await Screen<WorkRequestAllListViewModel>();
            var saved = await Mvx.IoCProvider.Resolve<IWorkRequestService>().GetById(1005);
            Assert.Equal((day, $"{day:yyyy-MM-dd} 09:30:00:000"), (saved.RequiredDate, saved.CustomFields.Single(c => c.Field == 7).Value));
        });

        [Fact]
        public async Task TokenExpiryIsKeptUnderTheThaiCalendar() => await Under("th-TH", async () =>
        {
            await SignIn();
            var expiry = DateTime.ParseExact(Preferences.Get("tokenExpiration", null), "ddMMyyyyHHmm", CultureInfo.InvariantCulture);
            Assert.InRange(expiry, DateTime.Now, DateTime.Now.AddDays(1));
        });

        [Fact]
        public async Task FinderLeavesOutEveryExcludedAssetType()
        {
            var elevators = Store.Data.Categories.Single(c => c.Description == "Elevators");
            elevators.Details.RemoveAll(d => d.Type == "TE");
            elevators.Details.Add(new CategoryDetail(elevators.Id, "TE", "30,31"));
            await Form("elev");
            await Run("run FindEquipmentCommand");
            Assert.Equal(new[] { "Lobby lights" }, (await Screen<EntityFinderViewModel>()).Items.Select(i => i.Description));
        }

        [Fact]
        public async Task PlainLayoutsAreEnabledOnlyOutsideTheUsersBranches()
        {
            var annex = new ClaimsApi.Layout(Guid.NewGuid(), "Annex", Guid.Empty, 1, 2, "/5/");
            Store.Data.Layouts.Add(annex);
            Store.Data.Users.Single(u => u.Username == "jdoe").Layouts = new List<Guid> { annex.Id };
            await SignIn("jdoe", "jdoe123");
            await Mvx.IoCProvider.Resolve<ISynchronizationService>().Synchronize(true);
            var layouts = await Mvx.IoCProvider.Resolve<ILayoutService>().GetAllAsPlain(null);
            Assert.Equal(5, layouts.Count);
            Assert.All(layouts, l => Assert.Equal(!l.Path.StartsWith("/5/"), l.Disabled));
        }

        [Fact]
        public async Task EntityFinderSearchesSelectsScansAndSelectsSeveral()
        {
            Store.Data.FieldConfiguration.Add(Field(0, 6, 5, true, true));
            var form = await Form("elev");
            await Run("run FindUrgencyCommand", "set SearchTerm urg", "show", "run ItemSelectedCommand #Items.0");
            await WaitFor(() => form.SelectedUrgency?.Description == "Urgent");

            await Run("run FindEquipmentCommand");
            var finder = await Screen<EntityFinderViewModel>();
            await Run("set SearchTerm lt-01");
            Assert.Equal(new[] { "Lobby lights" }, finder.Items.Select(i => i.Description));
            await Run("set SearchTerm");
            Assert.Equal(new[] { "Chiller 1", "Lobby lights" }, finder.Items.Select(i => i.Description));
            var codes = new Queue<string>(new[] { "XX-99", "https://assets.example/a?key=LT-01" });
            MobileBarcodeScanner.Answer = _ => codes.Count > 0 ? codes.Dequeue() : null;
            await Run("run ScanQR");
            await WaitFor(() => form.SelectedAsset?.Description == "Lobby lights");
            Assert.Same(form, Console.Current);

            // Options sorted: Blue, Green, Red. The long press starts selecting several.
            await Run($"run CustomFieldFindItem {form.CustomFields.ToList().FindIndex(c => c.Field == 6)}");
            await Run("show", "run EnterSelectMultipleCommand", "run ItemSelectedCommand #Items.0", "run ItemSelectedCommand #Items.1",
                "run ItemSelectedCommand #Items.1", "run ItemSelectedCommand #Items.2", "run ConfirmCommand");
            Assert.Equal(new[] { "Blue", "Red" }, form.CustomFields.Single(c => c.Field == 6).Values.Select(v => v.Description));
        }

        [Fact]
        public async Task AlarmsAreAddedEditedRemovedWithUndoAndSavedWithTheRequest()
        {
            await Form("air");
            var alarms = await Use<WorkRequestAlarmListViewModel>();
            Assert.True(alarms.CanEdit && alarms.Items.Count == 0);
            await Run("run NewAlarmCommand");
            Assert.Equal("1", (await Screen<WorkRequestAlarmViewModel>()).Number);
            await Run("run SaveCommand");
            Assert.Contains("[alert] Name and last name is required.", TakeOutput());
            await Run("set Number one", "run SaveCommand");
            Assert.Contains("[alert] User number is required.", TakeOutput());
            await Run("set Number 1", "set User Maria Perez", "run SaveCommand", "run NewAlarmCommand", "set User Jose Diaz", "run SaveCommand",
                "show", "run ItemSelectedCommand #Items.1", "set Phone 555-9000", "run SaveCommand", "run RemoveItemCommand 1");
            Assert.Equal(new[] { "Maria Perez" }, alarms.Items.Select(a => a.User));
            await Run("run UndoCommand 0", "run RemoveItemCommand 0");
            var alarm = (await Save()).Alarms.Single();
            Assert.Equal(("Jose Diaz", 2, "555-9000"), (alarm.User, alarm.Number, alarm.Phone));
        }

        [Fact]
        public async Task AttachmentsAreAddedSavedAndDownloadedOnce()
        {
            await Form("air");
            var attachments = await Use<WorkRequestAttachmentsViewModel>();
            var photo = File("photo");
            ((MediaImplementation)CrossMedia.Current).Answer = q => q.StartsWith("[camera]") ? photo : "";
            AudioRecorderService.Answer = _ => File("audio");
            await Run("run TakePhotoCommand", "run PickFileCommand", "run RecordCommand", "run RecordCommand");
            Assert.Equal(new[] { ".jpg", ".wav" }, attachments.Items.Select(a => Path.GetExtension(a.Name)));
            TakeOutput();
            await Run("show", "run ItemSelectedCommand #Items.0");
            Assert.Contains($"[alert] {attachments.Items[0].Name}: {attachments.Items[0].FilePath}", TakeOutput());

            // The form's attach command opens the same attachments.
            await Use<WorkRequestViewModel>();
            await Run("run AttachCommand");
            Assert.Equal(2, (await Screen<AttachmentsViewModel>()).Items.Count);
            await Run("run Close");
            await Save();

            // Synchronised, the recording is downloaded once, then opened from the local copy.
            await Run("run ForceSynchronizationCommand", "show", "run ItemSelectedCommand #Items.0");
            await (await Screen<WorkRequestRootViewModel>()).ShowInitialViewModelsCommand.ExecuteAsync(null);
            var open = $"run ItemSelectedCommand #Items.{(await Use<WorkRequestAttachmentsViewModel>()).Items.ToList().FindIndex(a => a.Name.EndsWith(".wav"))}";
            TakeOutput();
            await Run(open);
            var opened = TakeOutput();
            Assert.Equal("audio", System.IO.File.ReadAllText(opened.Split(": ").Last().Trim()));
            Store.Data.Files.Clear();
            await Run(open);
            Assert.Equal(opened, TakeOutput());
        }
    }
}
