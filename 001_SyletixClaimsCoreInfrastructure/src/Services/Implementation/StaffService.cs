/*
 * Keeps a local copy of the server's staff list and serves it back as DTOs. Synchronize fetches
 * with a token, wipes the repository and inserts the mapped records, all inside ExecuteService in
 * synchronization mode. GetAll reads the stored rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Mapping;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using Syletix.Claims.Core.Infrastructure.Services.RestInterfaces;
using Syletix.Claims.Core.FwkMobile.Services;

namespace Syletix.Claims.Core.Infrastructure.Services.Implementation
{
    public class StaffService : BaseService, IStaffService
    {
        private readonly IStaffRepository _staffRepository;
        private readonly IUserService _userService;

        public StaffService(IStaffRepository staffRepository, IUserService userService)
        {
            _staffRepository = staffRepository;
            _userService = userService;
        }

        public override async Task<bool> Synchronize(bool forceSync = false, CurrentlySyncing currentlySyncing = null)
        {
            return await ExecuteService(async () =>
            {
                IEntitiesRestService entitiesRestService = BuildRestClientService<IEntitiesRestService>();
                string accessToken = await GetToken();

                // The list is fetched before RemoveAll runs, so a failed request keeps the
                // previous staff rows in place.
                IList<StaffGetDto> staffs = await entitiesRestService.GetAllStaff(accessToken);
                await _staffRepository.RemoveAll();
                await _staffRepository.InsertList(staffs.Select(s => s.MapToDomain()));
                return true;

            }, ServiceExecutionMode.Synchronization, forceSync);
        }

        /// <summary>
        /// Unlike Synchronize, this reads the repository directly without ExecuteService and
        /// returns every stored staff row mapped to a DTO.
        /// </summary>
        public async Task<IList<StaffDto>> GetAll()
        {
            var list = await _staffRepository.GetAll();

            return list.Select(x => x.MapToDto()).ToList();
        }
    }
}
