/*
 * Holds the data for a new user account. Each string property maps to a lowercase JSON name such
 * as "names" or "lastname" through System.Text.Json attributes. Any value may be null.
 */
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.User
{
    public class NewUserDto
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
