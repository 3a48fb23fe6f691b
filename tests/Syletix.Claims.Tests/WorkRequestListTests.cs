using System.Linq;
using System.Threading.Tasks;
using ClaimsApi;
using MvvmCross;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest.List;
using Syletix.Claims.Host;
using Xamarin.Essentials;
using Xunit;

namespace Syletix.Claims.Tests
{
    public class WorkRequestListTests : HostTest
    {
        private bool[] _tabs;

        private static T Tab<T>() where T : class => HostSetup.Navigation.OpenViewModels.OfType<T>().LastOrDefault();

        private static int[] Ids(WorkRequestBaseListViewModel list) => list.Items.Select(i => i.Id).ToArray();

        /// <summary>Taps the request on the All tab and opens the root's tabs.</summary>
        private async Task<WorkRequestRootViewModel> OpenRequest(int id)
        {
            await Run("show", $"run ItemSelectedCommand #Items.{Ids(Tab<WorkRequestAllListViewModel>()).ToList().IndexOf(id)}");
            var root = Current<WorkRequestRootViewModel>();
            await root.ShowInitialViewModelsCommand.ExecuteAsync((v, a, s, at, d, c) => _tabs = new[] { v, a, s, at, d, c });
            return root;
        }

        [Fact]
        public async Task ListsShowEachStageSearchFilterAndRefresh()
        {
            // Pending sign-off has a request, so the root opens on its tab (0).
            Assert.Equal(0, await OpenLists());
            var service = Mvx.IoCProvider.Resolve<IWorkRequestService>();
            var tabs = new (WorkRequestBaseListViewModel List, string Title, int[] Ids, int Count)[]
            {
                (Tab<WorkRequestPendingAccordanceListViewModel>(), "Pending sign-off", new[] { 1002 }, await service.GetPendingAccordanceCount()),
                (Tab<WorkRequestInManagementListViewModel>(), "In management", new[] { 1005, 1004, 1001 }, await service.GetInManagementCount()),
                (Tab<WorkRequestToAuthorizeListViewModel>(), "To authorize", new[] { 1005, 1004 }, await service.GetToAuthorizeCount()),
                (Tab<WorkRequestFinishedListViewModel>(), "Finished", new[] { 1003 }, await service.GetFinishedCount()),
                (Tab<WorkRequestAllListViewModel>(), "All", new[] { 1005, 1004, 1002, 1001, 1003 }, await service.GetAllCount()),
            };
            foreach (var (list, title, ids, count) in tabs)
            {
                Assert.Equal(title, list.Title);
                Assert.Equal(ids, Ids(list));
                Assert.Equal(ids.Length, count);
                Assert.True(list.CanCreate && list.CanDelete);
            }

            var all = Current<WorkRequestAllListViewModel>();
            await Run("set SearchTerm el-01");
            Assert.Equal(new[] { 1005, 1004 }, Ids(all));
            await Run("set SearchTerm Lighting");
            Assert.Equal(new[] { 1002 }, Ids(all));

            Answers.Enqueue("3");
            await Run("run ShowFiltersCommand");
            await WaitFor(() => all.Title == "Finished");
            Assert.Equal(new[] { 1003 }, Ids(all));
            Assert.Equal("", all.SearchTerm);

            // Refresh syncs and reloads the state shown: the server has deleted 1003.
            Store.Data.WorkRequests.First(w => w.Id == 1003).IsDeleted = true;
            await Run("run ForceSynchronizationCommand");
            Assert.Equal("Finished", all.Title);
            Assert.Empty(all.Items);
        }

        [Fact]
        public async Task ListsFollowUserPermissions()
        {
            Store.Data.Users.First(u => u.Username == "jdoe").Permissions = new() { new Permission(11, true, true, false, false) };
            // jdoe sees only 1005, which is in management and to authorize: the root opens on tab 1.
            Assert.Equal(1, await OpenLists("jdoe", "jdoe123"));
            var all = Current<WorkRequestAllListViewModel>();
            Assert.Equal(new[] { 1005 }, Ids(all));
            Assert.False(all.CanCreate);
            Assert.False(all.CanDelete);

            TakeOutput();
            await Run("show", "run RemoveItemCommand #Items.0");
            var output = TakeOutput();
            Assert.Contains("You do not have permission", output);
            Assert.Contains("RemoveItemCommand = False", output);
            Assert.Equal(new[] { 1005 }, Ids(all));
        }

        [Fact]
        public async Task OpenRequestOpensAllowedTabs()
        {
            // A general field setting hides the vouchers tab.
            Store.Data.FieldConfiguration.Add(new FieldConfiguration(105, "Vouchers", 11, null, null, null, false, false, false, null));
            await OpenLists();
            var root = await OpenRequest(1001);

            Assert.Equal("WR #101", root.Title);
            // vouchers, alarm (the category shows alarms), state, attachments, details, comments
            Assert.Equal(new[] { false, true, true, true, true, true }, _tabs);
            Assert.Equal(new[] { "Root", "", "Details", "StateList", "Attachments", "CommentsSolution", "AlarmList" },
                HostSetup.Navigation.OpenViewModels.SkipWhile(vm => vm != root).Select(vm => vm.GetType().Name[11..^9]));

            await Use<WorkRequestStateListViewModel>();
            Assert.NotNull(Current<WorkRequestStateListViewModel>());

            // Back from a tab asks before leaving: No stays, Yes closes the request and its tabs.
            Answers.Enqueue("n");
            await Run("back");
            Assert.NotNull(Current<WorkRequestStateListViewModel>());
            Answers.Enqueue("y");
            await Run("back");
            Assert.DoesNotContain(root, HostSetup.Navigation.OpenViewModels);
        }

        [Fact]
        public async Task DetailsShowObservationsEditableOnlyWithoutWorkOrder()
        {
            await OpenLists();
            await OpenRequest(1004);
            await Use<WorkRequestDetailsViewModel>();
            var details = Current<WorkRequestDetailsViewModel>();
            Assert.Equal("Elevator A door closes too slowly.", details.WorkRequest.Observations);
            Assert.True(details.WorkRequest.CanEditDetails);

            // Edited observations are saved with the request and sent at the next sync.
            await Run("set WorkRequest.Observations Noise at night");
            await Use<WorkRequestViewModel>();
            await Run("run SaveCommand", "run ForceSynchronizationCommand");
            Assert.Equal("Noise at night", Store.Data.WorkRequests.First(w => w.Id == 1004).Observations);

            await OpenRequest(1001);
            details = Tab<WorkRequestDetailsViewModel>();
            Assert.Equal("Chiller 1 makes a loud noise when it starts.", details.WorkRequest.Observations);
            Assert.False(details.WorkRequest.CanEditDetails);
        }

        [Fact]
        public async Task StateHistoryListsStatesInOrder()
        {
            await OpenLists();
            await OpenRequest(1003);
            await Use<WorkRequestStateListViewModel>();
            var states = Current<WorkRequestStateListViewModel>().Items;
            Assert.Equal(new[] { "Created", "With work order", "Work order closed", "Finalized, signed off" }, states.Select(s => s.Description));
            Assert.Equal(states.OrderBy(s => s.Date), states);
            Assert.All(states, s => Assert.Equal("Torres, Ana", s.Staff.Description));
        }

        [Fact]
        public async Task CommentsSolutionShowsServerCommentsJoined()
        {
            await OpenLists();
            await OpenRequest(1002);
            await Use<WorkRequestCommentsSolutionViewModel>();
            Assert.Equal("Replaced four LED drivers." + System.Environment.NewLine + "Tested the lobby circuit.",
                Current<WorkRequestCommentsSolutionViewModel>().WorkRequest.CommentsSolution);
        }

        [Fact]
        public async Task DeleteWithUndoIsSentAtNextSync()
        {
            // ASC is the voucher type that lets a request without a work order be deleted.
            Store.Data.WorkRequests.First(w => w.Id == 1004).AssociatedVoucherType = "ASC";
            await OpenLists();
            var all = Current<WorkRequestAllListViewModel>();
            Assert.Equal(new[] { 1005, 1004 }, all.Items.Where(i => i.CanBeSwiped).Select(i => i.Id));

            // A swipe takes the row away until the undo bar is used or dismissed.
            await Run("show", "run RemoveItemCommand #Items.0");
            Assert.DoesNotContain(1005, Ids(all));
            await Run("run UndoCommand 1005");
            Assert.Equal(new[] { 1005, 1004, 1002, 1001, 1003 }, Ids(all));
            await Run("show", "run RemoveItemCommand #Items.0", "run DeleteSwipedItemCommand #Items.0");

            // Row 0 of the filtered list is 1004.
            await Run("set SearchTerm High", "run DeleteRowCommand 0", "run ForceSynchronizationCommand");
            Assert.True(Store.Data.WorkRequests.First(w => w.Id == 1004).IsDeleted);
            Assert.True(Store.Data.WorkRequests.First(w => w.Id == 1005).IsDeleted);
            Assert.Equal(new[] { 1002, 1001, 1003 }, Ids(all));
        }
    }
}
