using System.Threading.Tasks;
using MvvmCross;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Xunit;
namespace Syletix.Claims.Tests
{
    public class WrProbeTests : HostTest
    {
        [Fact]
        public async Task Probe()
        {
            await SignIn();
            await Mvx.IoCProvider.Resolve<IWorkRequestService>().Synchronize(true);
            var repo = Mvx.IoCProvider.Resolve<INotifiedRepository>();
            var now = await repo.GetLastNotifiedEntityId(typeof(WorkRequest));
            await Task.Delay(500);
            var later = await repo.GetLastNotifiedEntityId(typeof(WorkRequest));
            System.IO.File.AppendAllText("/tmp/dev-wr-probe.txt", $"{now} {later}\n");
            Assert.Equal(1005, now);
        }
    }
}
