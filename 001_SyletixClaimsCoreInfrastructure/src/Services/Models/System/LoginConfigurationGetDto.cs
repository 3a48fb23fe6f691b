/*
 * JSON form of the login settings, with the registerUser flag as its only field.
 */
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.System
{
    public class LoginConfigurationGetDto
    {
        [JsonPropertyName("registerUser")]
        public bool RegisterUser { get; set; }
    }
}
