/*
 * JSON form of a field configuration, with field, menu and type as numbers, the options as one
 * string and the category as an id.
 */
using System;
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.FieldConfiguration
{
    public class FieldConfigurationGetDto
    {
        [JsonPropertyName("field")]
        public int Field { get; set; }

        [JsonPropertyName("label")]
        public string Label { get; set; }

        [JsonPropertyName("optionMenu")]
        public int OptionMenu { get; set; }

        [JsonPropertyName("customField")]
        public int? CustomField { get; set; }

        /// <summary>
        /// Nullable, unlike field and optionMenu, so a field may arrive without a type.
        /// </summary>
        [JsonPropertyName("type")]
        public int? Type { get; set; }

        [JsonPropertyName("options")]
        public string Options { get; set; }

        [JsonPropertyName("canView")]
        public bool CanView { get; set; }

        [JsonPropertyName("canEdit")]
        public bool CanEdit { get; set; }

        [JsonPropertyName("required")]
        public bool Required { get; set; }

        /// <summary>
        /// Only the category id arrives; the full category is not part of this payload.
        /// </summary>
        [JsonPropertyName("categoryId")]
        public Guid? CategoryId { get; set; }
    }
}
