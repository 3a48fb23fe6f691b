using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models
{
    /// <summary>
    /// Outcome of a command sent to the server, with its message for the user.
    /// </summary>
    public class MessageResultDto
    {
        [JsonPropertyName("success")]
        public bool Success { get; set; }

        [JsonPropertyName("message")]
        public string Message { get; set; }
    }
}
