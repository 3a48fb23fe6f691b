/*
 * Shape of a DTO that carries attachments: its id, attachable kind, attachment list and an
 * editable flag.
 */
using System.Collections.Generic;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Attachment
{
    public interface IAttachableEntityDto
    {
        int EntityId { get; }

        IList<AttachmentDto> Attachments { get; set; }

        AttachmentTypeId AttachableEntityType { get; }

        bool CanEdit { get; set; }
    }
}
