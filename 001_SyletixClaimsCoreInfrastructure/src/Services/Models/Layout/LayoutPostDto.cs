/*
 * Sends a layout by its Guid id alone.
 */
using System;
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Layout
{
    public class LayoutPostDto
    {
        [JsonPropertyName("id")]
        public Guid Id { get; set; }
    }
}
