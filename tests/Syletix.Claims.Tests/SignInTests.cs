using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.ViewModels;
using Xunit;

namespace Syletix.Claims.Tests
{
    public class SignInTests : HostTest
    {
        [Fact]
        public async Task RightPasswordReachesMain()
        {
            await SignIn();
            Assert.NotNull(Current<MainViewModel>());
        }
    }
}
