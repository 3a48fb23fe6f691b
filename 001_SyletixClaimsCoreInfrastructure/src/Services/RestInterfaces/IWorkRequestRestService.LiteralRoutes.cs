/*
 * Declares Refit calls to fetch all claims work requests, to fetch the accordance configuration
 * and to save work requests. Each call passes the token as the Authorization header.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using Refit;

namespace Syletix.Claims.Core.Infrastructure.Services.RestInterfaces
{
    public interface IWorkRequestRestService
    {
        [Get("/api/mobile/v2/workrequests/claims")]
        Task<IList<WorkRequestGetDto>> GetAll([Header("Authorization")] string token);

        [Get("/api/mobile/v2/workrequests/accordance-configuration")]
        Task<IList<WorkRequestAccordanceConfigurationGetDto>> GetAccordanceConfiguration([Header("Authorization")] string token);

        /// <summary>
        /// Save posts the whole batch as one serialized body and gets back a list of
        /// MessageResultDto.
        /// </summary>
        [Post("/api/mobile/v2/workrequests")]
        Task<IList<MessageResultDto>> Save([Header("Authorization")] string token, [Body] IEnumerable<WorkRequestPostDto> workRequests);
    }
}
