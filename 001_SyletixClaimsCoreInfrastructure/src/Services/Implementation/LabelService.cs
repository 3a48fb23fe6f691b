/*
 * Exposes the label configuration held in the local repository as a DTO, while Synchronize does no
 * work.
 */
using System;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Mapping;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;


namespace Syletix.Claims.Core.Infrastructure.Services.Implementation
{
    public class LabelService : BaseService, ILabelService
    {
        private readonly ILabelRepository _labelRepository;

        public LabelService(ILabelRepository labelRepository)
        {
            _labelRepository = labelRepository;
        }

        public async Task<LabelConfigurationDto> Get()
        {
            // Reads the stored configuration and maps it with no default substituted.
            return LabelMapping.MapToDto(await _labelRepository.Get().ConfigureAwait(false));
        }
         
        public override Task<bool> Synchronize(bool forceSync, Models.CurrentlySyncing currentlySyncing = null)
        {
            // Returns a completed false without touching the repository, whatever forceSync is.
            return Task.FromResult(false);
        }
    }
}
