/*
 * Keeps a local store of work request accordance configurations in step with a REST service and
 * returns the visible ones, optionally adjusted for one category. Synchronize runs inside
 * ExecuteService in synchronization mode: it gets a token, downloads the configurations, clears
 * the repository and inserts the mapped records. Get reads the base list, overlays any
 * category-specific visibility matched by Guid, and falls back to a single default entry when
 * nothing is visible.
 */
using Syletix.Claims.Core.FwkMobile.Services;
using Syletix.Claims.Core.Infrastructure.Repository;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Mapping;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;
using Syletix.Claims.Core.Infrastructure.Services.RestInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Syletix.Claims.Core.Infrastructure.Services.Implementation
{
    public class WorkRequestAccordanceConfigurationService : BaseService, IWorkRequestAccordanceConfigurationService
    {
        private readonly IWorkRequestAccordanceConfigurationRepository _workRequestAccordanceConfigurationRepository;

        public WorkRequestAccordanceConfigurationService(IWorkRequestAccordanceConfigurationRepository workRequestAccordanceConfigurationRepository)
        {
            _workRequestAccordanceConfigurationRepository = workRequestAccordanceConfigurationRepository;
        }

        public override async Task<bool> Synchronize(bool forceSync, CurrentlySyncing currentlySyncing = null)
        {
            return await ExecuteService(async () =>
            {
                IWorkRequestRestService service = BuildRestClientService<IWorkRequestRestService>();
                string token = await GetToken();

                IList<WorkRequestAccordanceConfigurationGetDto> configurations = await service.GetAccordanceConfiguration(token);

                // The delete happens only after the download has finished, so a failed request
                // leaves the stored rows untouched. On success the whole table is replaced rather
                // than merged.
                await _workRequestAccordanceConfigurationRepository.RemoveAll();
                await _workRequestAccordanceConfigurationRepository.InsertList(configurations.Select(c => WorkRequestAccordanceConfigurationMapping.MapToDomain(c)));

                return true;
            }, ServiceExecutionMode.Synchronization, forceSync);
        }

        public async Task<IList<WorkRequestAccordanceConfigurationDto>> Get(Guid? categoryId = null)
        {
            IList<Repository.Domain.WorkRequestAccordanceConfiguration> defaultList = await _workRequestAccordanceConfigurationRepository.Get();

            // Starts empty so that the Count check below simply skips the overlay when no category
            // is given.
            IList<Repository.Domain.WorkRequestAccordanceConfiguration> categoryAccordances = new List<Repository.Domain.WorkRequestAccordanceConfiguration>();
            if (categoryId != null)
            {
                categoryAccordances = await _workRequestAccordanceConfigurationRepository.Get(categoryId);
            }

            if (categoryAccordances.Count > 0)
            {
                foreach (var item in defaultList)
                {
                    // A category row overrides the base row with the same Guid. For example, base
                    // A is visible and category A is hidden, so A ends up hidden and tagged with
                    // this category. Base rows with no category match keep their own values.
                    var categoryAccordance = categoryAccordances.FirstOrDefault(c => c.Guid == item.Guid);
                    if (categoryAccordance != null)
                    {
                        item.Visible = categoryAccordance.Visible;
                        item.CategoryId = categoryId;
                    }
                }
            }

            // Also true when the base list is empty; the caller then gets a one-item list built
            // from GetDefault.
            if (defaultList.Count(c => c.Visible == true) == 0)
            {
                List<WorkRequestAccordanceConfigurationDto> visibleDefault = new List<WorkRequestAccordanceConfigurationDto>();
                visibleDefault.Add(WorkRequestAccordanceConfigurationMapping.MapToDto(await _workRequestAccordanceConfigurationRepository.GetDefault()));

                return visibleDefault;
            }
            else
            {
                return defaultList.Where(c => c.Visible).Select(c => WorkRequestAccordanceConfigurationMapping.MapToDto(c)).ToList();

            }
        }
    }
}
