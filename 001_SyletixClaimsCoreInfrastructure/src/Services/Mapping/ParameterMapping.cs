/*
 * Converts parameter records between the fetched DTO, the domain entity and the outgoing DTO,
 * returning null for null input. The domain entity keeps the type as two flat members, TypeId and
 * Type. The outgoing DTO regroups them into a nested ParameterTypeDto.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{

    public static class ParameterMapping
    {
        public static Parameter MapToDomain(this ParameterGetDto param)
        {
            if (param == null)
            {
                return null;
            }

            // Copies every member flat, including the five generic Parameter slots and IsDefault.
            return new Parameter()
            {
                Id = param.Id,
                Type = param.Type,
                TypeId = param.TypeId,
                Description = param.Description,
                Parameter1 = param.Parameter1,
                Parameter2 = param.Parameter2,
                Parameter3 = param.Parameter3,
                Parameter4 = param.Parameter4,
                Parameter5 = param.Parameter5,
                IsDefault = param.IsDefault
            };
        }

        public static ParameterDto MapToDto(this Parameter param)
        {
            if (param == null)
            {
                return null;
            }

            return new ParameterDto()
            {
                Id = param.Id,
                Description = param.Description,
                Type = new ParameterTypeDto()
                {
                    Id = param.TypeId,
                    Description = param.Type
                },
                Parameter1 = param.Parameter1,
                Parameter2 = param.Parameter2,
                Parameter3 = param.Parameter3,
                Parameter4 = param.Parameter4,
                Parameter5 = param.Parameter5,
                IsDefault = param.IsDefault
            };
        }
    }
}
