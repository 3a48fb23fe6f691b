using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest
{
    /// <summary>
    /// One alarm contact of a work request as received from the server.
    /// </summary>
    public class WorkRequestAlarmGetDto
    {
        [JsonPropertyName("workRequestId")]
        public int WorkRequestId { get; set; }

        [JsonPropertyName("number")]
        public int Number { get; set; }

        [JsonPropertyName("phone")]
        public string Phone { get; set; }

        [JsonPropertyName("characteristic")]
        public string Characteristic { get; set; }

        [JsonPropertyName("user")]
        public string User { get; set; }
    }
}
