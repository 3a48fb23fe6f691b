using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using System;
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Attachment
{
    /// <summary>
    /// DTO object that represents a Attachment
    /// </summary>
    public class AttachmentPostDto
    {
        /// <summary>
        /// Gets or sets the id
        /// </summary>
        [JsonPropertyName("id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the guid
        /// </summary>
        [JsonPropertyName("guid")]
        public string Guid { get; set; }

        /// <summary>
        /// Gets or sets the id of the entity
        /// </summary>
        [JsonPropertyName("entityId")]
        public int EntityId { get; set; }

        /// <summary>
        /// Gets or sets the id of the entity type
        /// </summary>
        [JsonPropertyName("entityTypeId")]
        public int EntityTypeId { get; set; }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        [JsonPropertyName("name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        [JsonPropertyName("description")]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the file name
        /// </summary>
        [JsonPropertyName("fileName")]
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the file type
        /// </summary>
        [JsonPropertyName("fileType")]
        public string FileType { get; set; }

        /// <summary>
        /// Gets or sets the file size
        /// </summary>
        [JsonPropertyName("fileSize")]
        public long FileSize { get; set; }

        /// <summary>
        /// Gets or sets the file data
        /// </summary>
        [JsonPropertyName("data")]
        public string Data { get; set; }

        /// <summary>
        /// Gets or sets the entity name
        /// </summary>
        [JsonPropertyName("entity")]
        public string Entity { get; set; }

        /// <summary>
        /// Gets or sets the date
        /// </summary>
        [JsonPropertyName("date")]
        public DateTime Date { get; set; }

        /// <summary>
        /// Gets or sets the state
        /// </summary>
        [JsonPropertyName("state")]
        public SynchronizationState State { get; set; }
    }
}
