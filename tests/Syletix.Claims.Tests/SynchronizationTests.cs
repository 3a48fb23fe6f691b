using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using Shiny;
using Shiny.Notifications;
using Syletix.Claims.Core.Infrastructure.Messaging;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.ViewModels;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest;
using Xamarin.Essentials;
using Xunit;

namespace Syletix.Claims.Tests
{
    public class SynchronizationTests : HostTest
    {
        private int _messages;

        private static T Get<T>() where T : class => Mvx.IoCProvider.Resolve<T>();

        private static void Same<T>(IEnumerable<T> expected, IEnumerable<T> actual) =>
            Assert.Equal(expected.OrderBy(x => x), actual.OrderBy(x => x));

        private static IList<Notification> Sent => ((NotificationManager)ShinyHost.Resolve<INotificationManager>()).Sent;

        /// <summary>Opens the sync screen (its timer syncs at once) and counts SyncMessages, seven per run.</summary>
        private async Task OpenSynchronization()
        {
            Get<IMvxMessenger>().Subscribe<SyncMessage>(m => Interlocked.Increment(ref _messages));
            await Run("run NavigateToSyncronizationCommand");
        }

        private Task Synced(int runs) => WaitFor(() => _messages >= 7 * runs);

        [Fact]
        public async Task SynchronizeFillsEveryLocalTableFromTheServer()
        {
            await SignIn();
            var data = Store.Data;
            // A long accordance list takes the longest to store: it is chained after the categories.
            data.AccordanceConfiguration.AddRange(Enumerable.Range(0, 20000).Select(i => new ClaimsApi.AccordanceConfiguration(Guid.NewGuid(), $"V{i}", null, i, false, null)));
            await Get<ISynchronizationService>().Synchronize(true);

            Same(data.Layouts.Select(l => l.Id), (await Get<ILayoutRepository>().GetAll()).Select(l => l.Id));
            Same(data.Assets.Select(a => a.Id), (await Get<IAssetRepository>().GetAll()).Select(a => a.Id));
            Same(data.Parameters.Select(p => p.TypeId + p.Id), (await Get<IParameterRepository>().GetAll()).Select(p => p.TypeId + p.Id));
            Same(data.Staff.Select(s => s.Id), (await Get<IStaffRepository>().GetAll()).Select(s => s.Id));
            Same(data.FieldConfiguration.Select(f => f.Field), (await Get<IFieldConfigurationRepository>().GetAll()).Select(f => f.Field));
            Same(data.Categories.Select(c => c.Id), (await Get<ICategoryRepository>().GetAll()).Select(c => c.Id));
            Same(data.Categories.Where(c => !c.IsContainer).SelectMany(c => c.Details).Select(d => d.CategoryId + d.Type),
                (await Get<ICategoryDetailRepository>().GetAll()).Select(d => d.CategoryId + d.Type));
            Same(data.AccordanceConfiguration.Select(c => c.Guid), (await Get<IWorkRequestAccordanceConfigurationRepository>().GetAll()).Select(c => c.Guid));
            Same(data.WorkRequests.Select(w => w.Id), (await Get<IWorkRequestRepository>().GetAll()).Select(w => w.Id));
        }

        [Fact]
        public async Task NewServerRequestIsStoredNotifiedOnceAndOpened()
        {
            await SignIn();
            var synchronization = Get<ISynchronizationService>();
            await synchronization.Synchronize(true);
            var notified = Sent.Count;

            Store.Locked(() =>
            {
                Store.Data.WorkRequests.Add(new ClaimsApi.WorkRequest { Id = 1006, Number = 106, UserId = 1, AssetId = 301, StaffId = 201, CreatedDate = DateTime.Now, GenerationDate = DateTime.Now });
                return true;
            });
            await synchronization.Synchronize(true);
            await synchronization.Synchronize(true);

            Assert.Contains(await Get<IWorkRequestRepository>().GetAll(), w => w.Id == 1006);
            Assert.Equal("1006", Assert.Single(Sent.Skip(notified)).Payload["id"]);
            // Only the last notified request is kept.
            Assert.Equal(1006, Assert.Single(await Get<INotifiedRepository>().GetAll()).EntityId);

            await Run("notify");
            Assert.Equal(1006, Current<WorkRequestRootViewModel>().WorkRequest.Id);
        }

        [Fact]
        public async Task OverlappingSynchronizationsStoreEachChildRowAndNotifyOnce()
        {
            await SignIn();
            var synchronization = Get<ISynchronizationService>();
            // The server answers neither run until both have asked, as a slow network would.
            await Store.Locked(() =>
            {
                var runs = Task.WhenAll(synchronization.Synchronize(true), synchronization.Synchronize(true));
                Thread.Sleep(1000);
                return runs;
            });

            var requests = Store.Data.WorkRequests;
            Assert.Equal(requests.Sum(w => w.States.Count), (await Get<IWorkRequestStateRepository>().GetAll()).Count);
            Assert.Equal(requests.Sum(w => w.Alarms.Count), (await Get<IWorkRequestAlarmRepository>().GetAll()).Count);
            Assert.Equal(requests.Sum(w => w.Attachments.Count), (await Get<IAttachmentRepository>().GetAll()).Count);
            Assert.Equal(requests.Sum(w => w.Vouchers.Count), (await Get<IWorkRequestVoucherRepository>().GetAll()).Count);
            Assert.Equal(requests.Sum(w => w.Accordances.Count), (await Get<IWorkRequestAccordanceRepository>().GetAll()).Count);
            Same(requests.Select(w => w.Id.ToString()), Sent.Select(n => n.Payload["id"]));
        }

        [Fact]
        public async Task OfflineModeMakesNoServerCallsAndKeepsTheLocalData()
        {
            await SignIn();
            await OpenSynchronization();
            var sync = Current<SynchronizationViewModel>();
            await Synced(1);

            // A "no" leaves the mode as it was.
            Answers.Enqueue("n");
            await Run("run ToggleAirplaneMode");
            Assert.True(sync.OnlineMode);

            Answers.Enqueue("y");
            await Run("run ToggleAirplaneMode");
            Assert.Equal("offline", Preferences.Get("connectionMode", null));
            Assert.False(sync.OnlineMode);
            await Synced(2);

            await Server.StopAsync();
            await Run("run ForceSynchronizationCommand");
            await Synced(3);
            await Run("run LoadSynchronizationStateList");
            Assert.All(sync.Items, i => Assert.Null(i.Errors));
            Assert.Equal(5, (await Get<IWorkRequestService>().GetAllList()).Count);
        }

        [Fact]
        public async Task StoppedServerShowsTheAreaErrorAndTheLocalDataStays()
        {
            await SignIn();
            await OpenSynchronization();
            var sync = Current<SynchronizationViewModel>();
            await Synced(1);
            await Run("run LoadSynchronizationStateList");
            Assert.Equal(7, sync.Items.Count);
            Assert.All(sync.Items, i => Assert.True(i.LastSynchronizationDate > DateTime.Now.AddMinutes(-1) && i.Errors == null));

            await Server.StopAsync();
            await Run("run ForceSynchronizationCommand");
            await Synced(2);
            await Run("run LoadSynchronizationStateList", "show", "run ItemSelectedCommand #Items.0");
            Assert.All(sync.Items, i => Assert.Contains("refused", i.Errors));
            Assert.Contains("[alert] Error", TakeOutput());
            Assert.Equal(5, (await Get<IWorkRequestService>().GetAllList()).Count);
        }
    }
}
