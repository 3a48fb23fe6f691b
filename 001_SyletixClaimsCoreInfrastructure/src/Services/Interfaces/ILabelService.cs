/*
 * Service adding a single fetch of the label configuration as a LabelConfigurationDto.
 */
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;

namespace Syletix.Claims.Core.Infrastructure.Services.Interfaces
{
    public interface ILabelService : IBaseService
    {
        Task<LabelConfigurationDto> Get();
    }
}
