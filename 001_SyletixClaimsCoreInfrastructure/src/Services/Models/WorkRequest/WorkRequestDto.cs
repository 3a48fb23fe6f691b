using System;
using System.Collections.Generic;
using Syletix.Claims.Core.Infrastructure.Services.Models.Attachment;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;
using Syletix.Claims.Core.Infrastructure.Services.Models.CustomField;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;
using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;
using Syletix.Claims.Core.Infrastructure.Services.Models.Voucher;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest
{
    /// <summary>
    /// A work request as the screens show and edit it. Every tab of one request shares the same
    /// instance, so a change made on one tab is saved with the others.
    /// </summary>
    public class WorkRequestDto : IAttachableEntityDto
    {
        public int Id { get; set; }

        /// <summary>
        /// Zero or less until the server has numbered the request.
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// True only for a request being created; a request read from the store is not new.
        /// </summary>
        public bool IsNew { get; set; }

        public bool CanEdit { get; set; }

        public bool CanEditDetails { get; set; }

        public DateTime GenerateDate { get; set; }

        public DateTime? RequiredDate { get; set; }

        public ParameterDto UrgencyLevel { get; set; }

        public ParameterDto Project { get; set; }

        public string Observations { get; set; }

        public int? WorkOrderId { get; set; }

        public bool? Authorize { get; set; }

        public AssetDto Asset { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime? DeletedDate { get; set; }

        public bool IsDeleted { get; set; }

        public LayoutDto Layout { get; set; }

        public StaffDto Attendant { get; set; }

        /// <summary>
        /// The petitioner.
        /// </summary>
        public StaffDto Staff { get; set; }

        public int UserId { get; set; }

        public int? ReadingId { get; set; }

        public double? Reading { get; set; }

        public CategoryDto Category { get; set; }

        /// <summary>
        /// The general accordance; null while the requester has not rated the request.
        /// </summary>
        public WorkRequestAccordanceDto Accordance { get; set; }

        public WorkRequestAdministrativeState AdministrativeState { get; set; }

        public VoucherDto AssociatedVoucher { get; set; }

        public bool AssetStop { get; set; }

        public string CommentsSolution { get; set; }

        /// <summary>
        /// The collections start empty, so a new request can take alarms, attachments and custom
        /// fields before it is first saved.
        /// </summary>
        public IList<VoucherListItem> Vouchers { get; set; } = new List<VoucherListItem>();

        public IList<AttachmentDto> Attachments { get; set; } = new List<AttachmentDto>();

        public IList<CustomFieldDto> CustomFields { get; set; } = new List<CustomFieldDto>();

        public IList<WorkRequestAlarmDto> Alarms { get; set; } = new List<WorkRequestAlarmDto>();

        public IList<WorkRequestStateDto> States { get; set; } = new List<WorkRequestStateDto>();

        /// <summary>
        /// The rating of each accordance variable.
        /// </summary>
        public IList<WorkRequestAccordanceDto> Accordances { get; set; } = new List<WorkRequestAccordanceDto>();

        public int EntityId => Id;

        public AttachmentTypeId AttachableEntityType => AttachmentTypeId.WorkRequest;
    }
}
