/*
 * Attachable entity kinds with fixed negative values, used by IAttachableEntityDto.
 */
namespace Syletix.Claims.Core.Infrastructure.Services.Models.Attachment
{
    public enum AttachmentTypeId
    {
        WorkOrderTask = -1001,
        WorkRequest = -1002,
        Signature = -1003
    }
}
