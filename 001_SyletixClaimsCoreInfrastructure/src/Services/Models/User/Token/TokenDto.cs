/*
 * Token response read from JSON: the access token, its type and lifetime, plus user, device and
 * version ids and issue and expiry stamps.
 */
using System;
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.User.Token
{
    public class TokenDto
    {
        [JsonPropertyName("access_token")]
        public string AccessToken { get; set; }

        [JsonPropertyName("token_type")]
        public string TokenType { get; set; }

        [JsonPropertyName("expires_in")]
        public int ExpiresIn { get; set; }

        [JsonPropertyName("UserID")]
        public string UserID { get; set; }

        [JsonPropertyName("DeviceID")]
        public string DeviceID { get; set; }

        [JsonPropertyName("Version")]
        public string Version { get; set; }

        /// <summary>
        /// The JSON names start with a dot; issued and expires stay strings and are not parsed into
        /// dates here.
        /// </summary>
        [JsonPropertyName(".issued")]
        public string Issued { get; set; }

        [JsonPropertyName(".expires")]
        public string Expires { get; set; }

    }
}
