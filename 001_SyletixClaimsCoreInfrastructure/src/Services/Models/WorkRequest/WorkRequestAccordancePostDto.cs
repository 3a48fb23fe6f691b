using System;
using System.Text.Json.Serialization;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest
{
    /// <summary>
    /// An accordance posted inside a work request. The general "accordance" fills Type, and each
    /// entry of "accordances" fills ConfigurationId; the other one stays at its default.
    /// </summary>
    public class WorkRequestAccordancePostDto
    {
        [JsonPropertyName("type")]
        public EntityPostDto Type { get; set; }

        [JsonPropertyName("rating")]
        public double Rating { get; set; }

        [JsonPropertyName("details")]
        public string Details { get; set; }

        [JsonPropertyName("configurationId")]
        public Guid ConfigurationId { get; set; }
    }
}
