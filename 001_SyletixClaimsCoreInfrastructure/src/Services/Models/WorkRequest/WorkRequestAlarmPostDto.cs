using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest
{
    /// <summary>
    /// One alarm contact posted inside a work request.
    /// </summary>
    public class WorkRequestAlarmPostDto
    {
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
