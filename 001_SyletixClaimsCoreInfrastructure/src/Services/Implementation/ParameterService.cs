/*
 * Keeps a local copy of server parameters and answers lookups by parameter type from that copy.
 * Synchronize fetches the full list with a token, clears the repository and inserts the mapped
 * records. The two query methods read through the repository and map domain objects to DTOs. Every
 * call runs inside ExecuteService, with a mode of Synchronization or Query.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Mapping;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;
using Syletix.Claims.Core.Infrastructure.Services.RestInterfaces;
using Syletix.Claims.Core.FwkMobile.Services;

namespace Syletix.Claims.Core.Infrastructure.Services.Implementation
{
    public class ParameterService : BaseService, IParameterService
    {
        private readonly IParameterRepository _parameterRepository;

        public ParameterService(IParameterRepository parameterRepository)
        {
            _parameterRepository = parameterRepository;
        }

        /// <summary>
        /// Fetching happens before RemoveAll, so an exception while getting the token or the list
        /// leaves stored parameters unchanged; otherwise the whole set is replaced.
        /// </summary>
        public override async Task<bool> Synchronize(bool forceSync = false, CurrentlySyncing currentlySyncing = null)
        {
            return await ExecuteService(async () =>
            {
                IEntitiesRestService entitiesRestService = BuildRestClientService<IEntitiesRestService>();
                string accessToken = await GetToken();

                IList<ParameterGetDto> parameters = await entitiesRestService.GetAllParameters(accessToken);
                await _parameterRepository.RemoveAll();
                await _parameterRepository.InsertList(parameters.Select(s => s.MapToDomain()));
                return true;

            }, ServiceExecutionMode.Synchronization, forceSync);
        }

        /// <summary>
        /// Returns one DTO per stored parameter of the given type, in repository order.
        /// </summary>
        public async Task<List<ParameterDto>> GetAll(string parameterType)
        {
            return await ExecuteService(async () =>
             {
                 var results = await _parameterRepository.GetAll(parameterType);

                 return results.Select(s => s.MapToDto()).ToList();
             }, ServiceExecutionMode.Query, false);
        }

        /// <summary>
        /// Maps the single record the repository reports as the default for this type; queries
        /// never force execution.
        /// </summary>
        public async Task<ParameterDto> GetDefault(string parameterType)
        {
            return await ExecuteService(async () =>
            {
                var results = await _parameterRepository.GetDefault(parameterType);

                return results.MapToDto();
            }, ServiceExecutionMode.Query, false);
        }
    }
}
