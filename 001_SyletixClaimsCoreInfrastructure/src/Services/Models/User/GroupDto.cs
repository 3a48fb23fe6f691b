/*
 * Extends the shared entity model with a flag marking a group as administrator.
 */
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.User
{
    public class GroupDto : EntityDto
    {
        public bool IsAdministrator { get; set; }
    }
}
