/*
 * Serializes a complete work request for posting as JSON. Dates are DateDto values, and related
 * records are nested as their own post models. Single references (asset, layout, urgency level,
 * project, petitioner, category) are objects, while accordances, custom fields, alarms, vouchers
 * and attachments are enumerable collections. A single Accordance and an Accordances collection
 * both exist and are written independently.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

using Syletix.Claims.Core.Infrastructure.Services.Models.Attachment;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;
using Syletix.Claims.Core.Infrastructure.Services.Models.CustomField;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;
using Syletix.Claims.Core.Infrastructure.Services.Models.Voucher;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest
{
    public class WorkRequestPostDto
    {
        /// <summary>
        /// Work request id.
        /// </summary>
        [JsonPropertyName("id")]
        public int Id { get; set; }

        /// <summary>
        /// Work request number.
        /// </summary>
        [JsonPropertyName("number")]
        public int Number { get; set; }

        /// <summary>
        /// Generated date.
        /// </summary>
        [JsonPropertyName("generatedDate")]
        public DateDto GeneratedDate { get; set; }

        /// <summary>
        /// Required date.
        /// </summary>
        [JsonPropertyName("requiredDate")]
        public DateDto RequiredDate { get; set; }

        [JsonPropertyName("createdDate")]
        public DateDto CreatedDate { get; set; }


        /// <summary>
        /// Observations.
        /// </summary>
        [JsonPropertyName("observations")]
        public string Observations { get; set; }

        /// <summary>
        /// The C# name differs from the JSON key "woId". Renaming the property keeps the wire
        /// format, but changing the attribute alters it.
        /// </summary>
        [JsonPropertyName("woId")]
        public int? WorkOrderId { get; set; }

        /// <summary>
        /// Nullable, so an unset value is written as JSON null, unlike the plain bool Authorize in
        /// VoucherPostDto.
        /// </summary>
        [JsonPropertyName("authorize")]
        public bool? Authorize { get; set; }

        /// <summary>
        /// The JSON key is uppercase "GUID", unlike the camel-case keys elsewhere, so the attribute
        /// text must match exactly.
        /// </summary>
        [JsonPropertyName("GUID")]
        public string GUID { get; set; }

        [JsonPropertyName("asset")]
        public AssetPostDto Asset { get; set; }

        [JsonPropertyName("layout")]
        public LayoutPostDto Layout { get; set; }

        [JsonPropertyName("urgencyLevel")]
        public EntityPostDto UrgencyLevel { get; set; }

        [JsonPropertyName("project")]
        public EntityPostDto Project { get; set; }

        [JsonPropertyName("petitioner")]
        public EntityPostDto Petitioner { get; set; }

        /// <summary>
        /// Nullable, so a missing reading is sent as null rather than zero.
        /// </summary>
        [JsonPropertyName("reading")]
        public double? Reading { get; set; }

        [JsonPropertyName("category")]
        public CategoryPostDto Category { get; set; }

        [JsonPropertyName("accordance")]
        public WorkRequestAccordancePostDto Accordance { get; set; }

        [JsonPropertyName("accordances")]
        public IEnumerable<WorkRequestAccordancePostDto> Accordances { get; set; }

        [JsonPropertyName("assetStop")]
        public bool AssetStop { get; set; }

        /// <summary>
        /// Under default serializer options, a collection left unset is written as JSON null, not
        /// as an empty array.
        /// </summary>
        [JsonPropertyName("customFields")]
        public IEnumerable<CustomFieldPostDto> CustomFields { get; set; }

        [JsonPropertyName("alarms")]
        public IEnumerable<WorkRequestAlarmPostDto> Alarms { get; set; }

        /// <summary>
        /// Each nested voucher carries only an id, an authorize flag and details.
        /// </summary>
        [JsonPropertyName("vouchers")]
        public IEnumerable<VoucherPostDto> Vouchers { get; set; }

        [JsonPropertyName("attachments")]
        public IEnumerable<AttachmentPostDto> Attachments { get; set; }

        /// <summary>
        /// A plain integer, not the SynchronizationState enum used by VoucherListItem.
        /// </summary>
        [JsonPropertyName("syncState")]
        public int SyncState { get; set; }
    }
}
