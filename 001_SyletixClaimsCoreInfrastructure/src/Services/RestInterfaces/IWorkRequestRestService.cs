/*
 * Declares Refit calls to list work requests, list their accordance configuration and save a batch
 * of work requests, each with a per-call token header.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Refit;

namespace Syletix.Claims.Core.Infrastructure.Services.RestInterfaces
{
    [Headers(HttpConstants.HAuthorizationToken)]
    public interface IWorkRequestRestService
    {
        [Get(HttpConstants.EWorkRequestGetAll)]
        Task<IList<Models.WorkRequest.WorkRequestGetDto>> GetAll([Header(HttpConstants.Token)] string token);
        [Get(HttpConstants.EWorkRequestGetAccordanceConfiguration)]
        Task<IList<Models.WorkRequest.WorkRequestAccordanceConfigurationGetDto>> GetAccordanceConfiguration([Header(HttpConstants.Token)] string token);
        /// <summary>
        /// The whole sequence is serialized as one request body, and the reply is read as a list of
        /// MessageResultDto.
        /// </summary>
        [Post(HttpConstants.EWorkRequestSave)]
        Task<IList<MessageResultDto>> Save([Header(HttpConstants.Token)] string token, [Body] IEnumerable<Models.WorkRequest.WorkRequestPostDto> workRequests);
    }
}
