using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models
{
    /// <summary>
    /// A date sent to the server as its parts, in the device's local time.
    /// </summary>
    public class DateDto
    {
        [JsonPropertyName("year")]
        public int Year { get; set; }

        [JsonPropertyName("month")]
        public int Month { get; set; }

        [JsonPropertyName("day")]
        public int Day { get; set; }

        [JsonPropertyName("hour")]
        public int Hour { get; set; }

        [JsonPropertyName("minute")]
        public int Minute { get; set; }

        [JsonPropertyName("second")]
        public int Second { get; set; }
    }
}
