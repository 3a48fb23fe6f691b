/*
 * Moves attachments between server, local and upload shapes. A server AttachmentGetDto, which
 * holds metadata but no file bytes, becomes an Attachment marked Synchronized. An AttachmentDto
 * becomes an Attachment that keeps its own data and state. An Attachment becomes an AttachmentDto
 * for display or an AttachmentPostDto for sending, with its bytes base64-encoded. The server's id
 * always travels in Attachment.AttachmentId, apart from the local Id.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.Attachment;
using System;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{
    /// <summary>
    /// Mapping
    /// </summary>
    public static class AttachmentMapping
    {
        /// <summary>
        /// Maps the attachment to domain object
        /// </summary>
        /// <param name="attachment">the attachment to map</param>
        /// <returns>the mapped attachment</returns>
        public static Attachment MapToDomain(this AttachmentGetDto attachment)
        {
            // The server Id goes into AttachmentId, not Id, and Data is left unset because the GET
            // dto carries no bytes. State is fixed to Synchronized since the record comes from the
            // server.
            return new Attachment
            {
                AttachmentId = attachment.Id,
                EntityId = attachment.EntityId,
                EntityTypeId = attachment.EntityTypeId,
                OriginalEntityTypeId = attachment.OriginalEntityTypeId,
                Name = attachment.Name,
                Description = attachment.Description,
                FileType = attachment.FileType,
                FileSize = attachment.FileSize,
                Entity = attachment.Entity,
                Date = attachment.Date,
                State = SynchronizationState.Synchronized,
            };
        }

        /// <summary>
        /// Maps the attachment to domain object
        /// </summary>
        /// <param name="attachment">the attachment to map</param>
        /// <returns>the mapped attachment</returns>
        public static Attachment MapToDomain(this AttachmentDto attachment)
        {
            // Neither Id nor AttachmentId is copied, so the result has no local or server
            // identity. Data and State come from the dto as they are.
            return new Attachment
            {
                EntityId = attachment.EntityId,
                EntityTypeId = attachment.EntityTypeId,
                OriginalEntityTypeId = attachment.OriginalEntityTypeId,
                Name = attachment.Name,
                Description = attachment.Description,
                FileType = attachment.FileType,
                FileSize = attachment.FileSize,
                Entity = attachment.Entity,
                Date = attachment.Date,
                Data = attachment.Data,
                State = attachment.State,
            };
        }

        /// <summary>
        /// Maps the attachment to dto object
        /// </summary>
        /// <param name="attachment">the attachment to map</param>
        /// <returns>the mapped attachment</returns>
        public static AttachmentDto MapToDto(this Attachment attachment)
        {
            // Keeps both the local Id and the server AttachmentId, so the dto can be traced to
            // either record.
            return new AttachmentDto
            {
                Id = attachment.Id,
                AttachmentId = attachment.AttachmentId,
                EntityId = attachment.EntityId,
                EntityTypeId = attachment.EntityTypeId,
                OriginalEntityTypeId = attachment.OriginalEntityTypeId,
                Name = attachment.Name,
                Description = attachment.Description,
                FileType = attachment.FileType,
                FileSize = attachment.FileSize,
                Data = attachment.Data,
                Entity = attachment.Entity,
                Date = attachment.Date,
                State = attachment.State,
            };
        }

        /// <summary>
        /// Maps the attachment to post dto object
        /// </summary>
        /// <param name="attachment">the attachment to map</param>
        /// <returns>the mapped attachment</returns>
        public static AttachmentPostDto MapToPostDto(this Attachment attachment)
        {
            // The post Id is the server AttachmentId, and Guid is sent in its string form. Data
            // must be non-null, since Convert.ToBase64String throws on null; 3 bytes encode to 4
            // characters. OriginalEntityTypeId and FileName are not filled.
            return new AttachmentPostDto
            {
                Id = attachment.AttachmentId,
                Guid = attachment.Guid.ToString(),
                EntityId = attachment.EntityId,
                EntityTypeId = attachment.EntityTypeId,
                Name = attachment.Name,
                Description = attachment.Description,
                FileType = attachment.FileType,
                FileSize = attachment.FileSize,
                Data = Convert.ToBase64String(attachment.Data),
                Entity = attachment.Entity,
                Date = attachment.Date,
                State = attachment.State,
            };
        }
    }
}
