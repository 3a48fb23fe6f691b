/*
 * Keeps a local copy of field configuration downloaded from a REST service and answers which
 * fields a screen shows by merging stored rows with a fixed list of mandatory fields. Synchronize
 * replaces the whole local store. The query methods read that store back and substitute a default
 * DTO for any mandatory field that has no stored row. Both list queries put mandatory fields
 * first, in the fixed order, and then append stored custom-field rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Mapping;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.Models.FieldConfiguration;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using Syletix.Claims.Core.Infrastructure.Services.RestInterfaces;
using Syletix.Claims.Core.FwkMobile.Services;


namespace Syletix.Claims.Core.Infrastructure.Services.Implementation
{
    public class FieldConfigurationService : BaseService, IFieldConfigurationService
    {
        private readonly IFieldConfigurationRepository _fieldConfigurationRepository;
        private readonly IUserService _userService;

        public FieldConfigurationService(IFieldConfigurationRepository fieldConfigurationRepository, IUserService userService)
        {
            _fieldConfigurationRepository = fieldConfigurationRepository;
            _userService = userService;
        }

        /// <summary>
        /// The download comes before RemoveAll, so an exception from the token or REST call leaves
        /// the stored rows untouched. After a successful download the table is emptied and
        /// refilled, which replaces it rather than merging into it.
        /// </summary>
        public override async Task<bool> Synchronize(bool forceSync = false, CurrentlySyncing currentlySyncing = null)
        {
            return await ExecuteService(async () =>
            {
                var restClientService = BuildRestClientService<IEntitiesRestService>();
                var token = await GetToken();

                var fieldConfiguration = await restClientService.GetFieldConfiguration(token);

                await _fieldConfigurationRepository.RemoveAll();
                await _fieldConfigurationRepository.InsertList(fieldConfiguration.Select(s => FieldConfigurationMapping.MapToDomain(s)));

                return true;

            }, ServiceExecutionMode.Synchronization, forceSync);
        }

        /// <summary>
        /// Stored rows that are neither mandatory nor custom fields are dropped. Example: stored
        /// rows for WRNumber plus two rows for custom field 7 give fifteen entries (the stored
        /// WRNumber and fourteen defaults), followed by one entry for custom field 7.
        /// </summary>
        public async Task<IList<FieldConfigurationDto>> GetByOptionMenu(OptionMenu optionMenu)
        {
            var persistedFieldConfiguration = (await _fieldConfigurationRepository.GetByOptionMenu((int)optionMenu)).Select(f => FieldConfigurationMapping.MapToDto(f)).ToList();
            var fieldConfiguration = new List<FieldConfigurationDto>();

            foreach (var option in await GetMandatoryVisibleFields(OptionMenu.WorkRequest))
            {
                // If several stored rows share a field, only the first one in repository order is
                // used.
                var field = persistedFieldConfiguration.FirstOrDefault(f => f.Field == option);
                if (field == null)
                {
                    fieldConfiguration.Add(FieldConfigurationMapping.MapToDefaultFieldConfigurationDto(option));
                    continue;
                }

                fieldConfiguration.Add(field);
            }

            foreach (var customFieldConfiguration in persistedFieldConfiguration.Where(f => f.CustomField.HasValue))
            {
                // Skips a custom field value that is already present, whether it was added by the
                // mandatory loop or by an earlier row, so each value appears once.
                var fieldWithSameCustomField = fieldConfiguration.FirstOrDefault(f => f.CustomField.HasValue && f.CustomField.Value == customFieldConfiguration.CustomField.Value);
                if (fieldWithSameCustomField == null)
                {
                    fieldConfiguration.Add(customFieldConfiguration);
                }
            }

            return fieldConfiguration;
        }

        public async Task<FieldConfigurationDto> GetFieldByOptionMenu(OptionMenu optionMenu, Option field)
        {
            var mapped = FieldConfigurationMapping.MapToDto(await _fieldConfigurationRepository.GetFieldByOptionMenu((int)optionMenu, (int)field));

            if (mapped == null)
            {
                // First throws InvalidOperationException when the field is not in the mandatory
                // list, so a field with neither a stored row nor a default throws instead of
                // returning null.
                mapped = FieldConfigurationMapping.MapToDefaultFieldConfigurationDto((await GetMandatoryVisibleFields(optionMenu)).First(o => o == field));
            }

            return mapped;
        }

        public async Task<IList<FieldConfigurationDto>> GetByCategoryId(Guid categoryId)
        {
            // Sorting by CategoryId descending makes the later FirstOrDefault lookups prefer,
            // among rows for the same field or custom field, the one whose CategoryId sorts
            // highest. OrderByDescending is stable, so ties keep repository order.
            var persistedFieldConfiguration = (await _fieldConfigurationRepository.GetByCategoryId(categoryId)).OrderByDescending(f => f.CategoryId).Select(f => FieldConfigurationMapping.MapToDto(f)).ToList();
            var fieldConfiguration = new List<FieldConfigurationDto>();

            foreach (var option in await GetMandatoryVisibleFields(OptionMenu.WorkRequest))
            {
                var field = persistedFieldConfiguration.FirstOrDefault(f => f.Field == option);
                if (field == null)
                {
                    fieldConfiguration.Add(FieldConfigurationMapping.MapToDefaultFieldConfigurationDto(option));
                    continue;
                }

                fieldConfiguration.Add(field);
            }

            foreach (var customFieldConfiguration in persistedFieldConfiguration.Where(f => f.CustomField.HasValue))
            {
                var fieldWithSameCustomField = fieldConfiguration.FirstOrDefault(f => f.CustomField.HasValue && f.CustomField.Value == customFieldConfiguration.CustomField.Value);
                if (fieldWithSameCustomField == null)
                {
                    fieldConfiguration.Add(customFieldConfiguration);
                }
            }
            return fieldConfiguration;
        }

        public async Task<FieldConfigurationDto> GetFieldByCategoryId(Guid categoryId, Option field)
        {
            var workRequestFieldConfiguration = FieldConfigurationMapping.MapToDto(await _fieldConfigurationRepository.GetFieldByCategoryId(categoryId, (int)field));

            if (workRequestFieldConfiguration == null)
            {
                // As above, a field outside the mandatory list makes First throw.
                workRequestFieldConfiguration = FieldConfigurationMapping.MapToDefaultFieldConfigurationDto((await GetMandatoryVisibleFields(OptionMenu.WorkRequest)).First(o => o == field));
            }

            return workRequestFieldConfiguration;
        }



        /// <summary>
        /// Builds a new list on each call, so callers may modify it. Only WorkRequest is
        /// registered, with fifteen fields; any other menu makes the dictionary indexer throw
        /// KeyNotFoundException.
        /// </summary>
        private async Task<IList<Option>> GetMandatoryVisibleFields(OptionMenu optionMenu)
        {
            var options = new Dictionary<OptionMenu, Func<List<Option>>>();
            // The result is discarded, but the await still lets any exception from the user lookup
            // propagate to the caller.
            _ = await _userService.Get().ConfigureAwait(false);

            options.Add(OptionMenu.WorkRequest, () => { return new List<Option> { Option.WRNumber, Option.WRPetitioner, Option.WRAttendant, Option.WRUrgencyLevel, Option.WRProject, Option.WRGenerationDate, Option.WRRequiredDate, Option.WROdometerValue, Option.WRAsset, Option.WRAssetStop, Option.WRDetails, Option.WRAttachments, Option.WRCommentsSolution, Option.WRState, Option.WRVouchers }; });

            return options[optionMenu]();
        }        
    }
}
