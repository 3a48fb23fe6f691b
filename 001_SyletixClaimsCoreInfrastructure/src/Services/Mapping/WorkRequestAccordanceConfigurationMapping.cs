/*
 * Converts work request accordance configuration entries from the fetched DTO to the domain
 * entity, and from the entity to a slimmer outgoing DTO. Neither method checks for null.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{
    public static class WorkRequestAccordanceConfigurationMapping
    {
        public static WorkRequestAccordanceConfiguration MapToDomain(this WorkRequestAccordanceConfigurationGetDto workRequestAccordanceConfiguration)
        {
            // Copies all six members, including CategoryId, Visible and DeletedDate.
            return new WorkRequestAccordanceConfiguration()
            {
                Guid = workRequestAccordanceConfiguration.Guid,
                Description = workRequestAccordanceConfiguration.Description,
                CategoryId = workRequestAccordanceConfiguration.CategoryId,
                Order = workRequestAccordanceConfiguration.Order,
                Visible = workRequestAccordanceConfiguration.Visible,
                DeletedDate = workRequestAccordanceConfiguration.DeletedDate
            };
        }

        public static WorkRequestAccordanceConfigurationDto MapToDto(this WorkRequestAccordanceConfiguration workRequestAccordanceConfiguration)
        {
            // Only Guid, Description and Order are exposed; category, visibility and deletion date
            // stay in the domain entity.
            return new WorkRequestAccordanceConfigurationDto()
            {
                Guid = workRequestAccordanceConfiguration.Guid,
                Description = workRequestAccordanceConfiguration.Description,
                Order = workRequestAccordanceConfiguration.Order
            };
        }
    }
}
