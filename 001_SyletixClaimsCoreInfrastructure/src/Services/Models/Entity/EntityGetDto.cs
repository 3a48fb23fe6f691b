/*
 * Base JSON shape for entities, with the type carried both as display text and as its numeric id.
 */
using System;
using System.Text.Json.Serialization;
namespace Syletix.Claims.Core.Infrastructure.Services.Models.Entity
{
    public class EntityGetDto
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("description")]
        public string Description { get; set; }

        [JsonPropertyName("type")]
        public string Type { get; set; }

        /// <summary>
        /// Not nullable, so a missing typeId still deserializes to a number.
        /// </summary>
        [JsonPropertyName("typeId")]
        public int TypeId { get; set; }

        [JsonPropertyName("key")]
        public string Key { get; set; }

        [JsonPropertyName("details")]
        public string Details { get; set; }
    }
}
