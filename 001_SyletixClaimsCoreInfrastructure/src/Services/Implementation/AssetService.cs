/*
 * Keeps a local copy of assets in step with the server and hands them out as DTOs. Synchronize
 * gets every asset from the entities REST service using the current token. It then empties the
 * repository and inserts the mapped list, running in ExecuteService's synchronization mode. GetAll
 * first reads the current user. When a layout filter applies, GetAll flattens that filter into a
 * plain list whose ids narrow the repository query. The key and id lookups run inside
 * ExecuteService and map the repository result straight to a DTO.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Mapping;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using Syletix.Claims.Core.Infrastructure.Services.Models.User;
using Syletix.Claims.Core.FwkMobile.Services;
using Refit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Services.RestInterfaces;

namespace Syletix.Claims.Core.Infrastructure.Services.Implementation
{
	public class AssetService : BaseService, IAssetService
	{
		private readonly IAssetRepository _assetRepository;
		private readonly ILayoutService _layoutService;
		private readonly IUserService _userService;

		public AssetService(IAssetRepository assetRepository, IUserService userService, ILayoutService layoutService)
		{
			_assetRepository = assetRepository;
			_layoutService = layoutService;
			_userService = userService;
		}

		/// <summary>
		/// The assets are fetched before RemoveAll is called, so if the request throws, the stored
		/// assets are left untouched.
		/// </summary>
		public override async Task<bool> Synchronize(bool forceSync = false, CurrentlySyncing currentlySyncing = null)
		{
			return await ExecuteService(async () =>
			{
				var restClient = BuildRestClientService<IEntitiesRestService>();
				var token = await GetToken();

				var assets = await restClient.GetAllAssets(token);

				//Clean database
				await _assetRepository.RemoveAll();

				//Insert all new objects
				await _assetRepository.InsertList(assets.Select(s => s.MapToDomain()));

				return true;

			}, ServiceExecutionMode.Synchronization, forceSync);
		}

		public async Task<List<AssetDto>> GetAll(bool onlyShowInWorkRequest, LayoutDto filterLayout = null)
		{
			var user = await _userService.Get().ConfigureAwait(false);

			IEnumerable<LayoutDto> layout = null;
			// There are three outcomes. An explicit filterLayout wins and is flattened. With no
			// filter but a user layout, every plain layout from the layout service is used. With
			// neither, layout stays null and the query is not filtered.
			if (user.Layout != null && filterLayout == null)
			{
				layout = await _layoutService.GetAllAsPlain(null);
			}
			else if (filterLayout != null)
			{
				layout = filterLayout.GetAsPlain();
			}

			return await ExecuteService(async () =>
			{

				// The repository binds each id as a parameter, so the ids go as they are stored;
				// null means unfiltered.
				var result = await _assetRepository.GetAll(onlyShowInWorkRequest, layout?.Select(l => l.Id.ToString()));
				return result.Select(s => s.MapToDto()).ToList();


			});
		}

		public async Task<EntityDto> GetByKey(string key)
		{
			return await ExecuteService(async () =>
			{
				var result = await _assetRepository.GetByKey(key);
				return result.MapToEntityDto();
			});
		}

		public async Task<AssetDto> GetById(int id)
		{
			return await ExecuteService(async () =>
			{
				var result = await _assetRepository.GetById(id);
				return result.MapToDto();
			});
		}

	}
}
