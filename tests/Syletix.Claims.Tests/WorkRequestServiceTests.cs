using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Shiny.Notifications;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using Xunit;

namespace Syletix.Claims.Tests
{
    /// <summary>IWorkRequestService as App registers it, against the claims server stand-in.</summary>
    public class WorkRequestServiceTests : HostTest
    {
        private static IWorkRequestService Service => Mvx.IoCProvider.Resolve<IWorkRequestService>();

        private static int[] Ids(System.Collections.Generic.IEnumerable<WorkRequestListItem> items) => items.Select(i => i.Id).OrderBy(i => i).ToArray();

        /// <summary>Fills a new request as WorkRequestViewModel.Initialize and SaveCommand do.</summary>
        private static async Task<WorkRequestDto> NewRequest(string observations)
        {
            var categories = Mvx.IoCProvider.Resolve<ICategoryService>();
            await categories.Synchronize(true);
            var assets = Mvx.IoCProvider.Resolve<IAssetService>();
            await assets.Synchronize(true);
            var user = await Mvx.IoCProvider.Resolve<IUserService>().Get();
            var asset = await assets.GetById(301);
            return new WorkRequestDto
            {
                IsNew = true, Category = (await categories.GetAllAsTree())[0].Children[0],
                CreatedDate = DateTime.Now, GenerateDate = DateTime.Now, RequiredDate = DateTime.Now.AddDays(2),
                UserId = user.Id, Staff = user.Staff, Asset = asset, Layout = asset.Layout, Observations = observations
            };
        }

        [Fact]
        public async Task NewRequestIsListedThenReplacedByTheServersNumberedCopy()
        {
            await SignIn();
            var request = await NewRequest("Noisy chiller");
            await Service.Save(request);

            var local = Assert.Single(await Service.GetAllList());
            Assert.True(local.Id < 0);
            Assert.Equal(SynchronizationState.New, local.SynchronizationState);

            Assert.True(await Service.Synchronize(true));

            var posted = Assert.Single(Store.Data.WorkRequests, w => w.Observations == "Noisy chiller");
            Assert.Equal(local.Guid.ToString(), posted.ClientGuid);
            Assert.True(posted.Number > 105);
            Assert.Equal(request.Category.Id, posted.CategoryId);
            Assert.Equal(request.GenerateDate.ToString("s"), posted.GenerationDate.ToString("s"));
            Assert.Equal(request.RequiredDate?.ToString("s"), posted.RequiredDate?.ToString("s"));
            var list = await Service.GetAllList();
            Assert.Equal(new[] { 1001, 1002, 1003, 1004, 1005, posted.Id }, Ids(list));
            Assert.Equal(posted.Number, list.Single(i => i.Id == posted.Id).Number);
            Assert.Equal(SynchronizationState.Synchronized, list.Single(i => i.Id == posted.Id).SynchronizationState);
        }

        [Fact]
        public async Task EachStagesListAndCountAgreeWithTheRows()
        {
            await SignIn();
            Assert.True(await Service.Synchronize(true));

            Assert.Equal(new[] { 1001, 1004, 1005 }, Ids(await Service.GetInManagementList()));
            Assert.Equal(new[] { 1002 }, Ids(await Service.GetPendingAccordanceList()));
            Assert.Equal(new[] { 1003 }, Ids(await Service.GetFinishedList()));
            Assert.Equal(new[] { 1004, 1005 }, Ids(await Service.GetToAuthorizeList()));
            Assert.Equal(new[] { 1001, 1002, 1003, 1004, 1005 }, Ids(await Service.GetAllList()));

            Assert.Equal(3, await Service.GetInManagementCount());
            Assert.Equal(1, await Service.GetPendingAccordanceCount());
            Assert.Equal(1, await Service.GetFinishedCount());
            Assert.Equal(2, await Service.GetToAuthorizeCount());
            Assert.Equal(5, await Service.GetAllCount());
        }

        [Fact]
        public async Task DeletionLeavesTheListsAndTheServerSoftDeletesIt()
        {
            await SignIn();
            Assert.True(await Service.Synchronize(true));

            await Service.Delete(1004);
            Assert.DoesNotContain(1004, Ids(await Service.GetAllList()));
            Assert.DoesNotContain(1004, Ids(await Service.GetToAuthorizeList()));
            Assert.Equal(1, await Service.GetToAuthorizeCount());

            Assert.True(await Service.Synchronize(true));
            var deleted = Store.Data.WorkRequests.Single(w => w.Id == 1004);
            Assert.True(deleted.IsDeleted);
            Assert.Equal(12, deleted.State);
            Assert.Equal(new[] { 1001, 1002, 1003, 1005 }, Ids(await Service.GetAllList()));

            // A request deleted before it was ever sent is not refused by the next synchronization.
            await Service.Save(await NewRequest("Typo"));
            await Service.Delete((await Service.GetAllList()).Single(i => i.Id < 0).Id);
            Assert.True(await Service.Synchronize(true));
            Assert.DoesNotContain(Store.Data.WorkRequests, w => w.Observations == "Typo");
            Assert.Null(Service.GetLastError());
        }

        [Fact]
        public async Task EachNewDownloadedRequestIsNotifiedOnce()
        {
            await SignIn();
            var sent = ((NotificationManager)Shiny.ShinyHost.Resolve<INotificationManager>()).Sent;

            Assert.True(await Service.Synchronize(true));
            Assert.Equal(new[] { "1001", "1002", "1003", "1004", "1005" }, sent.Select(n => n.Payload["id"]).ToArray());
            // What is notified is stored by the time Synchronize returns.
            Assert.Equal(1005, await Mvx.IoCProvider.Resolve<INotifiedRepository>().GetLastNotifiedEntityId(typeof(WorkRequest)));

            Assert.True(await Service.Synchronize(true));
            Assert.Equal(5, sent.Count);

            Store.Locked(() =>
            {
                var copy = Store.Data.WorkRequests.Single(w => w.Id == 1001);
                Store.Data.WorkRequests.Add(new ClaimsApi.WorkRequest
                {
                    Id = 1006, Number = 106, UserId = 1, StaffId = copy.StaffId, AssetId = copy.AssetId,
                    GenerationDate = DateTime.Now, CreatedDate = DateTime.Now
                });
                return 0;
            });
            Assert.True(await Service.Synchronize(true));
            Assert.True(await Service.Synchronize(true));

            var added = Assert.Single(sent.Skip(5));
            Assert.Equal("NEW_WORK_REQUEST", added.Payload["category"]);
            Assert.Equal("1006", added.Payload["id"]);
        }
    }
}
