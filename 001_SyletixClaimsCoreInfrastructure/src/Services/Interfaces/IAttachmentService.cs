/*
 * Attachment service adding download of one attachment by id, returned as an AttachmentDto.
 */
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Models.Attachment;

namespace Syletix.Claims.Core.Infrastructure.Services.Interfaces
{
    public interface IAttachmentService : IBaseService
    {
        Task<AttachmentDto> Download(int id);
    }
}
