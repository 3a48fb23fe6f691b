/*
 * Converts mobile configuration entries between DTOs and the domain entity, passing null through
 * as null in both directions. The DTO's OptionId becomes the entity's Id.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{
    public static class MobileConfigurationMapping
    {
        public static MobileConfiguration MapToDomain(this MobileConfigurationGetDto conf)
        {
            if (conf == null)
            {
                return null;
            }

            return new MobileConfiguration()
            {
                Id = conf.OptionId,
                Value = conf.Value
            };
        }

        public static MobileConfigurationDto MapToDto(this MobileConfiguration conf)
        {
            if (conf == null)
            {
                return null;
            }

            return new MobileConfigurationDto()
            {
                Value = conf.Value,
                OptionId = (OptionMobile)conf.Id
            };
        }
    }
}
