using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.CustomField
{
    /// <summary>
    /// DTO object that represents a CustomField
    /// </summary>
    public class CustomFieldGetDto
    {
        /// <summary>
        /// Gets or sets the id of the entity
        /// </summary>
        [JsonPropertyName("entityId")]
        public int EntityId { get; set; }

        /// <summary>
        /// Gets or sets the id of the option menu
        /// </summary>
        [JsonPropertyName("optionMenu")]
        public int OptionMenu { get; set; }

        /// <summary>
        /// Gets or sets the id of the field
        /// </summary>
        [JsonPropertyName("field")]
        public int Field { get; set; }

        /// <summary>
        /// Gets or sets the field type
        /// </summary>
        [JsonPropertyName("fieldType")]
        public int FieldType { get; set; }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        [JsonPropertyName("value")]
        public string Value { get; set; }
    }
}
