/*
 * Converts system configuration entries between DTOs and the domain entity, copying the enabled
 * flag and the value; neither method checks for null. The DTO's SystemParameterId becomes the
 * entity's Id.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{
    public static class SystemConfigurationMapping
    {
        public static SystemConfiguration MapToDomain(this SystemConfigurationGetDto systemConfiguration)
        {
            return new SystemConfiguration()
            {
                Id = systemConfiguration.SystemParameterId,
                Enabled = systemConfiguration.Enabled,
                Value = systemConfiguration.Value
            };
        }

        public static SystemConfigurationDto MapToDto(this SystemConfiguration systemConfiguration)
        {
            return new SystemConfigurationDto()
            {
                Id = (SystemParameter)systemConfiguration.Id,
                Enabled = systemConfiguration.Enabled,
                Value = systemConfiguration.Value
            };
        }
    }
}
