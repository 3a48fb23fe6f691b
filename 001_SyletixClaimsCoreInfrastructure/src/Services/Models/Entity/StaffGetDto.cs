using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Entity
{
    /// <summary>
    /// DTO object that represents a Techician
    /// </summary>
    public class StaffGetDto : EntityGetDto
    {
        /// <summary>
        /// Gets or sets names
        /// </summary>
        [JsonPropertyName("names")]
        public string Names { get; set; }

        /// <summary>
        /// Gets or sets last names
        /// </summary>
        [JsonPropertyName("lastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the specialty id
        /// </summary>
        [JsonPropertyName("idSpecialty")]
        public int SpecialtyId { get; set; }

        /// <summary>
        /// Gets or sets the specialty
        /// </summary>
        [JsonPropertyName("typeDescription")]
        public string Specialty { get; set; }

        /// <summary>
        /// Gets or sets the supplier id
        /// </summary>
        [JsonPropertyName("idProvider")]
        public int? SupplierId { get; set; }
    }
}
