/*
 * Sends a voucher decision as JSON: the id, a non-nullable authorize flag and the details text.
 */
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Voucher
{
    public class VoucherPostDto
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("authorize")]
        public bool Authorize { get; set; }

        [JsonPropertyName("details")]
        public string Details { get; set; }
    }
}
