/*
 * Flat JSON form of a layout node: it has no children, so the hierarchy is given only by parent,
 * level, sequence and path.
 */
using System;
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Layout
{
    public class LayoutGetDto
    {
        [JsonPropertyName("id")]
        public Guid Id { get; set; }

        [JsonPropertyName("description")]
        public string Description { get; set; }

        /// <summary>
        /// Not nullable, so every node carries a parent value.
        /// </summary>
        [JsonPropertyName("parent")]
        public Guid Parent { get; set; }

        [JsonPropertyName("level")]
        public int Level { get; set; }

        [JsonPropertyName("sequence")]
        public int Sequence { get; set; }

        [JsonPropertyName("path")]
        public string Path { get; set; }
    }
}
