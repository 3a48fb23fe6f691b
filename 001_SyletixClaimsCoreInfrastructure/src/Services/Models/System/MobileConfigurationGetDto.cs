/*
 * JSON form of one mobile setting, with the option as a plain number and its value as text.
 */
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.System
{
    public class MobileConfigurationGetDto
    {
        [JsonPropertyName("optionId")]
        public int OptionId { get; set; }

        [JsonPropertyName("value")]
        public string Value { get; set; }
    }
}
