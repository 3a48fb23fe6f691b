/*
 * Maps a single work request to and from JSON with System.Text.Json. It combines the request's own
 * fields with display text for related records, such as the asset, project, staff, attendant,
 * category and urgency level. It also carries nested collections of accordances, custom fields,
 * vouchers, alarms, states and attachments. Each property binds to an exact camelCase key through
 * JsonPropertyName, so a C# property can be renamed freely but the key strings must keep matching
 * the payload.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Syletix.Claims.Core.Infrastructure.Services.Models.Attachment;
using Syletix.Claims.Core.Infrastructure.Services.Models.CustomField;
using Syletix.Claims.Core.Infrastructure.Services.Models.Voucher;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest
{
    /// <summary>
    /// A non-nullable value-typed property (int, bool, DateTime) keeps its default of 0, false or
    /// DateTime.MinValue when its key is absent, and System.Text.Json throws if the payload sends
    /// null for it; the nullable properties accept both a missing key and null.
    /// </summary>
    public class WorkRequestGetDto
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("number")]
        public int Number { get; set; }

        /// <summary>
        /// GenerationDate and CreatedDate are required DateTime values, while RequiredDate,
        /// DeletedDate and WorkOrderCloseDate are nullable and stay null when the payload has no
        /// value.
        /// </summary>
        [JsonPropertyName("generationDate")]
        public DateTime GenerationDate { get; set; }

        [JsonPropertyName("requiredDate")]
        public DateTime? RequiredDate { get; set; }

        [JsonPropertyName("createdDate")]
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// Held independently of IsDeleted; the class does not derive one from the other, so the
        /// two can disagree if the payload sends inconsistent values.
        /// </summary>
        [JsonPropertyName("deletedDate")]
        public DateTime? DeletedDate { get; set; }

        [JsonPropertyName("assetId")]
        public int AssetId { get; set; }

        [JsonPropertyName("asset")]
        public string Asset { get; set; }

        [JsonPropertyName("assetKey")]
        public string AssetKey { get; set; }

        [JsonPropertyName("assetRecordReadings")]
        public bool AssetRecordReadings { get; set; }

        [JsonPropertyName("observations")]
        public string Observations { get; set; }

        /// <summary>
        /// Stays null when the payload carries no work order, and WorkOrderCloseDate is likewise
        /// null until a value is supplied.
        /// </summary>
        [JsonPropertyName("workOrderId")]
        public int? WorkOrderId { get; set; }

        [JsonPropertyName("workOrderCloseDate")]
        public DateTime? WorkOrderCloseDate { get; set; }

        [JsonPropertyName("layoutId")]
        public Guid? LayoutId { get; set; }

        [JsonPropertyName("userId")]
        public int UserId { get; set; }

        [JsonPropertyName("authorize")]
        public bool? Authorize { get; set; }

        [JsonPropertyName("projectId")]
        public int? ProjectId { get; set; }

        [JsonPropertyName("project")]
        public string Project { get; set; }

        [JsonPropertyName("isDeleted")]
        public bool IsDeleted { get; set; }

        [JsonPropertyName("readingId")]
        public int? ReadingId { get; set; }

        /// <summary>
        /// Reading is a nullable double paired with the nullable ReadingId; either can be null
        /// without the other.
        /// </summary>
        [JsonPropertyName("reading")]
        public double? Reading { get; set; }

        [JsonPropertyName("canGenerateWO")]
        public bool? CanGenerateWO { get; set; }

        [JsonPropertyName("urgencyLevelId")]
        public int? UrgencyLevelId { get; set; }

        [JsonPropertyName("urgencyLevel")]
        public string UrgencyLevel { get; set; }

        [JsonPropertyName("parameter1Urgency")]
        public string Parameter1Urgency { get; set; }

        [JsonPropertyName("parameter3Urgency")]
        public string Parameter3Urgency { get; set; }

        [JsonPropertyName("attendantId")]
        public int? AttendantId { get; set; }

        [JsonPropertyName("attendantName")]
        public string AttendantName { get; set; }

        [JsonPropertyName("attendantLastName")]
        public string AttendantLastName { get; set; }

        [JsonPropertyName("staffId")]
        public int StaffId { get; set; }

        [JsonPropertyName("staffLastname")]
        public string StaffLastname { get; set; }

        [JsonPropertyName("staffName")]
        public string StaffName { get; set; }

        [JsonPropertyName("categoryId")]
        public Guid? CategoryId { get; set; }

        [JsonPropertyName("category")]
        public string Category { get; set; }

        [JsonPropertyName("accordance")]
        public bool? Accordance { get; set; }

        [JsonPropertyName("accordanceTypeId")]
        public int? AccordanceTypeId { get; set; }

        [JsonPropertyName("accordanceType")]
        public string AccordanceType { get; set; }

        [JsonPropertyName("accordanceRating")]
        public double? AccordanceRating { get; set; }

        [JsonPropertyName("accordanceDetails")]
        public string AccordanceDetails { get; set; }

        /// <summary>
        /// Accordances is typed as IList, so callers can index into it and add items, unlike the
        /// IEnumerable collections further down; every collection property stays null rather than
        /// empty when its key is missing.
        /// </summary>
        [JsonPropertyName("accordances")]
        public IList<WorkRequestAccordanceGetDto> Accordances { get; set; }

        /// <summary>
        /// State is a plain int, and this class gives no meaning to its values.
        /// </summary>
        [JsonPropertyName("state")]
        public int State { get; set; }

        [JsonPropertyName("associatedVoucherType")]
        public string AssociatedVoucherType { get; set; }

        [JsonPropertyName("assetStop")]
        public bool AssetStop { get; set; }

        /// <summary>
        /// CommentsSolution holds bare strings rather than DTOs, in the order the payload lists
        /// them.
        /// </summary>
        [JsonPropertyName("commentsSolution")]
        public IEnumerable<String> CommentsSolution { get; set; }

        [JsonPropertyName("customFields")]
        public IEnumerable<CustomFieldGetDto> CustomFields { get; set; }

        [JsonPropertyName("vouchers")]
        public IEnumerable<VoucherGetDto> Vouchers { get; set; }

        [JsonPropertyName("alarms")]
        public IEnumerable<WorkRequestAlarmGetDto> Alarms { get; set; }

        [JsonPropertyName("states")]
        public IEnumerable<WorkRequestStateGetDto> States { get; set; }

        [JsonPropertyName("attachments")]
        public IEnumerable<AttachmentGetDto> Attachments { get; set; }
    }
}
