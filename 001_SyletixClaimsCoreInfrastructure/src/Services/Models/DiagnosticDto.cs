using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models
{
    /// <summary>
    /// Zipped copy of the local database sent for diagnostics.
    /// </summary>
    public class DiagnosticDto
    {
        [JsonPropertyName("userId")]
        public int UserId { get; set; }

        [JsonPropertyName("deviceId")]
        public string DeviceId { get; set; }

        [JsonPropertyName("file")]
        public byte[] File { get; set; }
    }
}
