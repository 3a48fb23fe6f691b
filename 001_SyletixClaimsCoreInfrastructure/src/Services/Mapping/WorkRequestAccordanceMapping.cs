/*
 * Converts work-request accordance records between the fetched DTO, the domain entity, and the
 * post and display DTOs. Each method builds a new object by copying fields. Data comes in through
 * MapToDomain and leaves through MapToPostDto or MapToDto. No state is shared and the calls can
 * run in any order.
 */
using System;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{
    public static class WorkRequestAccordanceMapping
    {
        public static WorkRequestAccordance MapToDomain(this WorkRequestAccordanceGetDto workRequestAccordance)
        {
            return new WorkRequestAccordance
            {
                Guid = workRequestAccordance.Guid,
                ConfigurationId = workRequestAccordance.ConfigurationId,
                WorkRequestId = workRequestAccordance.WorkRequestId,
                Details = workRequestAccordance.Details,
                Rating = workRequestAccordance.Rating
            };
        }

        /// <summary>
        /// Only ConfigurationId, Details and Rating go into the post body. The entity's Guid and
        /// WorkRequestId are not carried over.
        /// </summary>
        public static WorkRequestAccordancePostDto MapToPostDto(this WorkRequestAccordance workRequestAccordance)
        {
            return new WorkRequestAccordancePostDto
            {
                ConfigurationId = workRequestAccordance.ConfigurationId,
                Details = workRequestAccordance.Details,
                Rating = workRequestAccordance.Rating
            };
        }

        public static WorkRequestAccordanceDto MapToDto(this WorkRequestAccordance workRequestAccordance)
        {
            // ConfigurationId becomes the Guid of a nested configuration DTO, and that DTO's other
            // members keep their defaults.
            return new WorkRequestAccordanceDto
            {
                Configuration = new WorkRequestAccordanceConfigurationDto
                {
                    Guid = workRequestAccordance.ConfigurationId
                },
                Details = workRequestAccordance.Details,
                Rating = workRequestAccordance.Rating
            };
        }
    }
}
