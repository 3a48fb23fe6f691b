using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Category
{
    /// <summary>
    /// Category Get Dto
    /// </summary>
    public class CategoryGetDto
    {
        /// <summary>
        /// Gets or sets the id
        /// </summary>
        [JsonPropertyName("id")]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the parent
        /// </summary>
        [JsonPropertyName("parent")]
        public Guid Parent { get; set; }

        /// <summary>
        /// Gets or sets the order
        /// </summary>
        [JsonPropertyName("order")]
        public int Order { get; set; }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        [JsonPropertyName("description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the is link
        /// </summary>
        [JsonPropertyName("isLink")]
        public bool IsLink { get; set; }

        /// <summary>
        /// Gets or sets the link
        /// </summary>
        [JsonPropertyName("link")]
        public string Link { get; set; }

        /// <summary>
        /// Gets or sets the is container
        /// </summary>
        [JsonPropertyName("isContainer")]
        public bool IsContainer { get; set; }

        /// <summary>
        /// Gets or sets the inclusive user group
        /// </summary>
        [JsonPropertyName("inclusiveUserGroup")]
        public bool InclusiveUserGroup { get; set; }

        /// <summary>
        /// Gets or sets the inclusive equipment type
        /// </summary>
        [JsonPropertyName("inclusiveEquipmentType")]
        public bool InclusiveEquipmentType { get; set; }

        /// <summary>
        /// Gets or sets the show alarm
        /// </summary>
        [JsonPropertyName("showAlarm")]
        public bool ShowAlarm { get; set; }

        /// <summary>
        /// Gets or sets the icon
        /// </summary>
        [JsonPropertyName("icon")]
        public byte[] Icon { get; set; }

        /// <summary>
        /// Gets or sets the details
        /// </summary>
        [JsonPropertyName("details")]
        public IEnumerable<CategoryDetailGetDto> Details { get; set; }
    }
}
