/*
 * JSON form of the label texts, one camel-case string per term, matching LabelConfigurationDto
 * member for member.
 */
using System.Text.Json.Serialization;
namespace Syletix.Claims.Core.Infrastructure.Services.Models.System
{
    public class LabelConfigurationGetDto
    {
        /// <summary>
        /// Asset and assets, part and parts, and task and tasks come as separate singular and
        /// plural texts.
        /// </summary>
        [JsonPropertyName("asset")]
        public string Asset { get; set; }

        [JsonPropertyName("assets")]
        public string Assets { get; set; }

        [JsonPropertyName("part")]
        public string Part { get; set; }

        [JsonPropertyName("parts")]
        public string Parts { get; set; }

        [JsonPropertyName("task")]
        public string Task { get; set; }

        [JsonPropertyName("tasks")]
        public string Tasks { get; set; }

        [JsonPropertyName("project")]
        public string Project { get; set; }

        [JsonPropertyName("shift")]
        public string Shift { get; set; }

        [JsonPropertyName("area")]
        public string Area { get; set; }

        /// <summary>
        /// A text under the name layout, not a layout id or node.
        /// </summary>
        [JsonPropertyName("layout")]
        public string Layout { get; set; }

        /// <summary>
        /// Texts, not dates: startDate and endDate are read as strings.
        /// </summary>
        [JsonPropertyName("startDate")]
        public string StartDate { get; set; }

        [JsonPropertyName("endDate")]
        public string EndDate { get; set; }

        [JsonPropertyName("attendant")]
        public string Attendant { get; set; }
    }
}
