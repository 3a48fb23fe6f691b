/*
 * Reads one permission row from JSON as a numeric menu option id and four access flags, each bound
 * to a camel-case name. A flag missing from the JSON keeps its default of false.
 */
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.User
{
    public class PermissionGetDto
    {
        [JsonPropertyName("optionId")]
        public int OptionId { get; set; }

        [JsonPropertyName("view")]
        public bool View { get; set; }

        [JsonPropertyName("edit")]
        public bool Edit { get; set; }

        [JsonPropertyName("create")]
        public bool Create { get; set; }

        [JsonPropertyName("delete")]
        public bool Delete { get; set; }
    }
}
