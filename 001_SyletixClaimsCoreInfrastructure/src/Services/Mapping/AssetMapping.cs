/*
 * Extension methods that convert asset data between three shapes. A fetched AssetGetDto becomes
 * the Asset domain object, and an Asset becomes either an AssetDto or a lighter EntityDto. The
 * incoming map copies every field one to one. The two outgoing maps keep only a subset of fields
 * and turn paired id and text fields into nested ParameterDto or LayoutDto objects. MapToDomain
 * and MapToEntityDto return null for null input, but MapToDto reads the asset directly, so its
 * caller must pass a non-null asset.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;
using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{
    /// <summary>
    /// Mapping
    /// </summary>
    public static class AssetMapping
    {
        /// <summary>
        /// Maps the asset to domain object
        /// </summary>
        /// <param name="asset">the asset to map</param>
        /// <returns>the mapped asset</returns>
        public static Asset MapToDomain(this AssetGetDto asset)
        {
            // A null source yields null, so an absent asset passes through the mapping without a
            // separate check.
            if (asset == null)
                return null;

            // Copies field for field under matching names; a property added to both types stays at
            // its default in Asset until it is listed here.
            return new Asset
            {
                Id = asset.Id,
                Type = asset.Type,
                TypeId = asset.TypeId,
                Description = asset.Description,
                Key = asset.Key,
                Client = asset.Client,
                ClientId = asset.ClientId,
                State = asset.State,
                StateId = asset.StateId,
                Plant = asset.Plant,
                PlantId = asset.PlantId,
                Sector = asset.Sector,
                SectorId = asset.SectorId,
                Location = asset.Location,
                LocationId = asset.LocationId,
                FunctionalGroup = asset.FunctionalGroup,
                FunctionalGroupId = asset.FunctionalGroupId,
                Layout = asset.Layout,
                LayoutId = asset.LayoutId,
                Details = asset.Details,
                Latitude = asset.Latitude,
                Longitude = asset.Longitude,
                RecordReadings = asset.RecordReadings,
                ShowInWorkRequest = asset.ShowInWorkRequest,
                CreatedDate = asset.CreatedDate
            };
        }

        /// <summary>
        /// Maps the asset to dto object
        /// </summary>
        /// <param name="asset">the asset to map</param>
        /// <returns>the mapped asset</returns>
        public static AssetDto MapToDto(this Asset asset)
        {
            // Type pairs TypeId with the Type text, and Layout pairs LayoutId with the Layout
            // path. Client, state, plant, sector, location, details and coordinates are not
            // carried into the dto.
            return new AssetDto
            {
                Id = asset.Id,
                Description = asset.Description,
                Key = asset.Key,
                Type = new ParameterDto { Id = asset.TypeId, Description = asset.Type },
                Layout = new LayoutDto { Id = asset.LayoutId, Path = asset.Layout },
                RecordReadings = asset.RecordReadings,
                CreatedDate = asset.CreatedDate
            };
        }

        /// <summary>
        /// Maps the asset to dto object
        /// </summary>
        /// <param name="asset">the asset to map</param>
        /// <returns>the mapped asset</returns>
        public static EntityDto MapToEntityDto(this Asset asset)
        {
            // Same null pass-through as MapToDomain.
            if (asset == null)
                return null;

            // Only the Type text is carried, so the nested ParameterDto's Id stays at its default
            // and TypeId is dropped.
            return new EntityDto
            {
                Id = asset.Id,
                Description = asset.Description,
                Type = new ParameterDto { Description = asset.Type },
                Key = asset.Key
            };
        }
    }
}
