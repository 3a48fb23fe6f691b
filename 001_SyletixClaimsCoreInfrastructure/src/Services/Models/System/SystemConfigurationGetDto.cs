/*
 * JSON form of a system setting; the parameter arrives as a number named systemParameterId, with
 * enabled and value beside it.
 */
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.System
{
    public class SystemConfigurationGetDto
    {
        [JsonPropertyName("systemParameterId")]
        public int SystemParameterId { get; set; }

        [JsonPropertyName("enabled")]
        public bool Enabled { get; set; }

        [JsonPropertyName("value")]
        public string Value { get; set; }
    }
}
