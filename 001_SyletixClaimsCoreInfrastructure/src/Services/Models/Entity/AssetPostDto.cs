/*
 * Carries an asset's id, description and layout for sending; here layout holds a Guid, whereas
 * AssetGetDto reads a string under that name.
 */
using System;
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Entity
{
    public class AssetPostDto
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("description")]
        public string Description { get; set; }

        [JsonPropertyName("layout")]
        public Guid Layout { get; set; }

    }
}
