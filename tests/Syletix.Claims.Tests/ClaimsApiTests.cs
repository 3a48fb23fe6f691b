using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross;
using Refit;
using Syletix.Claims.Core.Infrastructure.Services;
using Syletix.Claims.Core.Infrastructure.Services.Exceptions;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using Syletix.Claims.Core.Infrastructure.Services.RestInterfaces;
using Xunit;

namespace Syletix.Claims.Tests
{
    /// <summary>
    /// The core's own Refit clients, built as the services build them, against the server stand-in.
    /// </summary>
    public class ClaimsApiTests : HostTest
    {
        private readonly RestServiceCaller _caller = new RestServiceCaller();

        [Fact]
        public async Task SignsInDownloadsEachListAndPostsANewRequest()
        {
            var token = await Mvx.IoCProvider.Resolve<ITokenService>().GetToken("admin", "admin123");
            var userId = int.Parse(Xamarin.Essentials.Preferences.Get("userId", "0"));

            var user = await _caller.BuildRestClientService<IUserRestService>(30).Login(token, userId);
            Assert.Equal("admin", user.UserName);
            Assert.NotNull(user.LabelConfiguration);

            var entities = _caller.BuildRestClientService<IEntitiesRestService>();
            Assert.NotEmpty(await entities.GetAllParameters(token));
            Assert.NotEmpty(await entities.GetAllAssets(token));
            Assert.NotEmpty(await entities.GetAllStaff(token));
            Assert.NotEmpty(await entities.GetLayout(token));
            Assert.NotEmpty(await entities.GetFieldConfiguration(token));
            var categories = await entities.GetCategories(token);
            var workRequests = _caller.BuildRestClientService<IWorkRequestRestService>();
            Assert.Contains(await workRequests.GetAccordanceConfiguration(token), c => c.Guid == Guid.Empty);

            var now = new DateDto { Year = 2026, Month = 12, Day = 14, Hour = 9 };
            var results = await workRequests.Save(token, new[]
            {
                new WorkRequestPostDto
                {
                    GUID = Guid.NewGuid().ToString(), Observations = "Leaking tap", SyncState = 1,
                    GeneratedDate = now, CreatedDate = now,
                    Category = new CategoryPostDto { Id = categories.First(c => !c.IsContainer).Id }
                }
            });
            Assert.True(results.Single().Success);

            var created = (await workRequests.GetAll(token)).Single(w => w.Observations == "Leaking tap");
            Assert.True(created.Number > 0);
        }

        [Fact]
        public async Task WrongPasswordAndMissingTokenAreRefused()
        {
            await Assert.ThrowsAsync<InvalidGrantException>(() => Mvx.IoCProvider.Resolve<ITokenService>().GetToken("admin", "wrong"));
            var error = await Assert.ThrowsAsync<ApiException>(() => _caller.BuildRestClientService<IEntitiesRestService>().GetAllAssets(""));
            Assert.Equal(401, (int)error.StatusCode);
        }
    }
}
