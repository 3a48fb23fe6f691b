using System;
using System.Text.Json.Serialization;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Entity
{
    public class AssetGetDto : EntityGetDto
    {
        /// <summary>
        /// Ids are nullable, so an asset may arrive without a plant, sector, location or functional
        /// group.
        /// </summary>
        [JsonPropertyName("idPlant")]
        public int? PlantId { get; set; }

        [JsonPropertyName("idSector")]
        public int? SectorId { get; set; }

        [JsonPropertyName("idLocation")]
        public int? LocationId { get; set; }

        [JsonPropertyName("idFunctionalGroup")]
        public int? FunctionalGroupId { get; set; }

        /// <summary>
        /// Each reference also comes as display text beside its id, rather than as a nested object.
        /// </summary>
        [JsonPropertyName("plant")]
        public string Plant { get; set; }

        [JsonPropertyName("sector")]
        public string Sector { get; set; }

        [JsonPropertyName("location")]
        public string Location { get; set; }

        [JsonPropertyName("functionalGroup")]
        public string FunctionalGroup { get; set; }

        /// <summary>
        /// Not nullable, unlike the other ids, so a missing idLayout still yields a value; the
        /// matching name arrives separately in layout.
        /// </summary>
        [JsonPropertyName("idLayout")]
        public Guid LayoutId { get; set; }

        [JsonPropertyName("layout")]
        public string Layout { get; set; }

        [JsonPropertyName("state")]
        public string State { get; set; }

        [JsonPropertyName("idState")]
        public int? StateId { get; set; }

        /// <summary>
        /// Latitude and longitude are both nullable, so an asset may have no position.
        /// </summary>
        [JsonPropertyName("latitude")]
        public double? Latitude { get; set; }

        [JsonPropertyName("longitude")]
        public double? Longitude { get; set; }

        /// <summary>
        /// Read as a nullable number rather than a bool, unlike recordReadings below.
        /// </summary>
        [JsonPropertyName("showInWorkRequest")]
        public int? ShowInWorkRequest { get; set; }

        [JsonPropertyName("recordReadings")]
        public bool RecordReadings { get; set; }

        [JsonPropertyName("createdDate")]
        public DateTime CreatedDate { get; set; }

        [JsonPropertyName("clientId")]
        public int? ClientId { get; set; }

        [JsonPropertyName("client")]
        public string Client { get; set; }

    }
}
