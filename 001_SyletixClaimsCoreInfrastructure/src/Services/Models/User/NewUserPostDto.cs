/*
 * Has the same properties and JSON names as NewUserDto, so both serialize to identical JSON. Each
 * field is a string that may be null.
 */
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.User
{
    public class NewUserPostDto
    {
        [JsonPropertyName("username")]
        public string Username { get; set; }

        [JsonPropertyName("password")]
        public string Password { get; set; }

        [JsonPropertyName("names")]
        public string Names { get; set; }

        [JsonPropertyName("lastname")]
        public string Lastname { get; set; }

        [JsonPropertyName("document")]
        public string Document { get; set; }

        [JsonPropertyName("email")]
        public string Email { get; set; }

        [JsonPropertyName("phone")]
        public string Phone { get; set; }
    }
}
