using System;
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest
{
    /// <summary>
    /// The rating of one variable of a work request as received from the server.
    /// </summary>
    public class WorkRequestAccordanceGetDto
    {
        [JsonPropertyName("guid")]
        public Guid? Guid { get; set; }

        [JsonPropertyName("configurationId")]
        public Guid ConfigurationId { get; set; }

        [JsonPropertyName("workRequestId")]
        public int WorkRequestId { get; set; }

        [JsonPropertyName("details")]
        public string Details { get; set; }

        [JsonPropertyName("rating")]
        public double Rating { get; set; }
    }
}
