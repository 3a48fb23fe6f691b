/*
 * Reads one state entry of a work request from JSON. The state is given by numeric id and the
 * staff member as separate name and last name strings rather than a nested object.
 */
using System;
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest
{
    public class WorkRequestStateGetDto
    {
        [JsonPropertyName("workRequestId")]
        public int WorkRequestId { get; set; }

        [JsonPropertyName("stateId")]
        public int StateId { get; set; }

        [JsonPropertyName("staffName")]
        public string StaffName { get; set; }

        [JsonPropertyName("staffLastname")]
        public string StaffLastname { get; set; }

        [JsonPropertyName("date")]
        public DateTime Date { get; set; }
    }
}
