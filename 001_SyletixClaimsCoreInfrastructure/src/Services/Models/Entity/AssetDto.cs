/*
 * Holds an asset for in-app use, adding its layout node, a readings flag and a creation date to
 * the shared entity fields.
 */
using System;
using System.Text.Json.Serialization;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Entity
{
    public class AssetDto : EntityDto
    {
        public LayoutDto Layout { get; set; }
        public bool RecordReadings { get; set; }
        
        public DateTime CreatedDate { get; set; }
    }
}
