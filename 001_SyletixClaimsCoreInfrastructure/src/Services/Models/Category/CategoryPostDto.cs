using System;
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Category
{
    /// <summary>
    /// DTO object that represents a Category
    /// </summary>
    public class CategoryPostDto
    {
        /// <summary>
        /// Gets or sets the id
        /// </summary>
        [JsonPropertyName("id")]
        public Guid Id { get; set; }
    }
}
