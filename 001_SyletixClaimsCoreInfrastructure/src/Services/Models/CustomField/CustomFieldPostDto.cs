using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.CustomField
{
    /// <summary>
    /// DTO object that represents a CustomField
    /// </summary>
    public class CustomFieldPostDto
    {
        /// <summary>
        /// Gets or sets the id of the field
        /// </summary>
        [JsonPropertyName("field")]
        public int Field { get; set; }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        [JsonPropertyName("value")]
        public string Value { get; set; }
    }
}
