using System;
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Category
{
    /// <summary>
    /// Category Detail Get Dto
    /// </summary>
    public class CategoryDetailGetDto
    {
        /// <summary>
        /// Gets or sets the Category Id
        /// </summary>
        [JsonPropertyName("categoryId")]
        public Guid CategoryId { get; set; }

        /// <summary>
        /// Gets or sets the type
        /// </summary>
        [JsonPropertyName("type")]
        public string Type { get; set; }
        
        /// <summary>
        /// Gets or sets the Ids
        /// </summary>
        [JsonPropertyName("ids")]
        public string Ids { get; set; }

    }
}
