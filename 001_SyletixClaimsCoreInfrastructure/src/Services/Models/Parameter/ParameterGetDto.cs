/*
 * JSON form of a parameter: the base entity fields plus five parameter strings, a deleted date and
 * a default flag.
 */
using System;
using System.Text.Json.Serialization;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Parameter
{
    public class ParameterGetDto : EntityGetDto
    {
        /// <summary>
        /// A string that hides the inherited int TypeId, which uses the same JSON name typeId.
        /// </summary>
        [JsonPropertyName("typeId")]
        public string TypeId { get; set; }

        [JsonPropertyName("parameter1")]
        public string Parameter1 { get; set; }

        [JsonPropertyName("parameter2")]
        public string Parameter2 { get; set; }

        [JsonPropertyName("parameter3")]
        public string Parameter3 { get; set; }

        [JsonPropertyName("parameter4")]
        public string Parameter4 { get; set; }

        [JsonPropertyName("parameter5")]
        public string Parameter5 { get; set; }

        /// <summary>
        /// Nullable, so a parameter without a deleted date arrives as null.
        /// </summary>
        [JsonPropertyName("deletedDate")]
        public DateTime? DeletedDate { get; set; }

        [JsonPropertyName("isDefault")]
        public bool IsDefault { get; set; }
    }
}
