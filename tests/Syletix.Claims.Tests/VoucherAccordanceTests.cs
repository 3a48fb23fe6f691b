using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;
using Syletix.Claims.Core.Infrastructure.Services.Models.Voucher;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using Syletix.Claims.Core.Infrastructure.ViewModels.Common;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest.List;
using Syletix.Claims.Host;
using Xamarin.Essentials;
using Xunit;

namespace Syletix.Claims.Tests
{
    public class VoucherAccordanceTests : HostTest
    {
        private static int Index(WorkRequestBaseListViewModel list, int id) => list.Items.ToList().FindIndex(i => i.Id == id);

        [Fact]
        public async Task VoucherIsDownloadedRejectedWithDetailsAndSynchronized()
        {
            await OpenLists();
            var toAuthorize = await Use<WorkRequestToAuthorizeListViewModel>();
            await Run($"run ItemSelectedCommand #Items.{Index(toAuthorize, 1004)}");
            await Current<WorkRequestRootViewModel>().ShowInitialViewModelsCommand.ExecuteAsync(null);

            await Use<WorkRequestVoucherListViewModel>();
            Assert.Contains("VoucherTypeParameter1=PRI", TakeOutput());
            await Run("run ItemSelectedCommand #Items.0");
            var pdf = Current<WorkRequestVoucherAuthorizationPDFViewModel>();
            Assert.True(pdf.Initialized);
            await Run("show");
            var path = Regex.Match(TakeOutput(), @"Report = \d+ bytes in (\S+)").Groups[1].Value;
            Assert.StartsWith("%PDF", File.ReadAllText(path));

            // Rejecting needs details: refused first, saved once they are given.
            await Run("run ShowAuthorizationModal", "show", "set State #States.1", "run SaveCommand");
            Assert.Contains("[alert] Details is required.", TakeOutput());
            Assert.NotNull(Current<WorkRequestVoucherAuthorizationViewModel>());
            await Run("set Details Too expensive", "run SaveCommand");
            Assert.IsType<WorkRequestVoucherListViewModel>(Console.Current);

            await Use<WorkRequestToAuthorizeListViewModel>();
            await Run("run ForceSynchronizationCommand");
            var voucher = Store.Data.WorkRequests.Single(w => w.Id == 1004).Vouchers.Single();
            Assert.Equal((false, "Too expensive"), (voucher.Authorization, voucher.Details));
            Assert.Equal(-1, Index(toAuthorize, 1004));
        }

        [Fact]
        public async Task VoucherReportIsRefusedOffline()
        {
            await SignIn();
            await Mvx.IoCProvider.Resolve<ISynchronizationService>().Synchronize(true);
            var service = Mvx.IoCProvider.Resolve<IWorkRequestService>();
            var navigation = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            await navigation.Navigate<WorkRequestVoucherListViewModel, WorkRequestDto>(await service.GetById(1004));
            await Run("show");
            TakeOutput();

            Connectivity.NetworkAccess = NetworkAccess.None;
            await Run("run ItemSelectedCommand #0");
            Assert.Contains("[toast] No internet connection detected.", TakeOutput());
            Assert.NotNull(Current<WorkRequestVoucherListViewModel>());

            // Connected but in offline mode: the report screen downloads nothing.
            Connectivity.NetworkAccess = NetworkAccess.Internet;
            Preferences.Set("connectionMode", "offline");
            var voucher = await Mvx.IoCProvider.Resolve<IVoucherService>().GetById(Current<WorkRequestVoucherListViewModel>().Items[0].Id);
            await navigation.Navigate<WorkRequestVoucherAuthorizationPDFViewModel, VoucherDto>(voucher);
            var pdf = Current<WorkRequestVoucherAuthorizationPDFViewModel>();
            Assert.Contains("[toast] No internet connection detected.", TakeOutput());
            Assert.False(pdf.Initialized);
            Assert.Null(pdf.Report);
        }

        [Fact]
        public async Task VoucherAuthorizationStaysOpenWhenTheSaveFails()
        {
            await SignIn();
            var synchronization = Mvx.IoCProvider.Resolve<ISynchronizationService>();
            await synchronization.Synchronize(true);
            var request = await Mvx.IoCProvider.Resolve<IWorkRequestService>().GetById(1004);
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<WorkRequestVoucherListViewModel, WorkRequestDto>(request);
            await Run("show", "run ItemSelectedCommand #0", "run ShowAuthorizationModal");

            // Meanwhile the request leaves the server, and a synchronisation drops its voucher.
            Store.Locked(() => Store.Data.WorkRequests.RemoveAll(w => w.Id == 1004));
            await synchronization.Synchronize(true);
            TakeOutput();
            await Run("run SaveCommand");
            Assert.Contains("[alert] Error", TakeOutput());
            Assert.NotNull(Current<WorkRequestVoucherAuthorizationViewModel>());
        }

        [Fact]
        public async Task AccordanceStepsThroughItsQuestionsAndMovesToFinished()
        {
            await OpenLists();
            var pending = await Use<WorkRequestPendingAccordanceListViewModel>();
            await Run($"run SetAccordanceCommand #Items.{Index(pending, 1002)}");
            var vm = Current<WorkRequestAccordanceViewModel>();
            Assert.Equal("Was the problem solved? (1/3)", vm.Title);
            Assert.True(vm.ShowNextButton && !vm.ShowBackButton && !vm.ShowSaveButton);

            // The view reports each rating through OnRatingChanged.
            await Run("run OnRatingChanged 5", "set Details Yes", "run NextCommand", "run OnRatingChanged 4", "run BackCommand");
            Assert.Equal((5.0, "Yes", "Was the problem solved? (1/3)"), (vm.Rating, vm.Details, vm.Title));
            await Run("run NextCommand", "run NextCommand");
            Assert.Equal((0.0, "Was the attention quick? (3/3)"), (vm.Rating, vm.Title));
            Assert.True(vm.ShowSaveButton && vm.ShowAccordanceType && !vm.ShowNextButton);
            await Run("run OnRatingChanged 3");
            Assert.Equal(20, vm.SelectedAccordance.Id);

            // The finder offers the types of the rating's group; one is picked.
            await Run("run FindAccordanceType");
            Assert.Equal(new[] { "Satisfied" }, Current<EntityFinderViewModel>().Items.Select(i => i.Description));
            await Run("show", "run ItemSelectedCommand #Items.0");
            Assert.Equal(20, vm.SelectedAccordance.Id);
            await Run("set Details Quick", "run SaveCommand");
            await WaitFor(() => pending.Items.Count == 0);

            await Run("run ForceSynchronizationCommand");
            var request = Store.Data.WorkRequests.Single(w => w.Id == 1002);
            Assert.Equal((true, 20, 4.0), (request.Accordance, request.AccordanceTypeId, request.AccordanceRating));
            Assert.Equal(new[] { (5.0, "Yes"), (4.0, null), (3.0, "Quick") }, request.Accordances.Select(a => (a.Rating, a.Details)));
            var finished = await Use<WorkRequestFinishedListViewModel>();
            await Run("run ForceSynchronizationCommand");
            Assert.NotEqual(-1, Index(finished, 1002));
        }

        [Fact]
        public async Task AccordanceWithoutRatingOrTypeTakesTheLowGroup()
        {
            await OpenLists();
            var pending = await Use<WorkRequestPendingAccordanceListViewModel>();
            await Run($"run SetAccordanceCommand #Items.{Index(pending, 1002)}");
            var vm = Current<WorkRequestAccordanceViewModel>();
            await Run("run NextCommand", "run NextCommand");

            // No rating: the finder offers only the low group, and closing it clears the type.
            await Run("run FindAccordanceType");
            Assert.Equal(new[] { "Not satisfied" }, Current<EntityFinderViewModel>().Items.Select(i => i.Description));
            await Run("run Close");
            Assert.Null(vm.SelectedAccordance);

            // Save fills the type again from the rating.
            await Run("run SaveCommand");
            var saved = (await Mvx.IoCProvider.Resolve<IWorkRequestService>().GetById(1002)).Accordance;
            Assert.Equal((false, 0.0, 21), (saved.Accordance, saved.Rating, saved.Type.Id));
        }
    }
}
