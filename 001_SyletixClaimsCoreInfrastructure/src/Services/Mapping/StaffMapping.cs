/*
 * Converts staff records between the fetched DTO, the domain entity and the outgoing DTO; neither
 * method checks for null. The outgoing DTO adds a display name and wraps specialty and supplier
 * into nested objects.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{
    public static class StaffMapping
    {
        public static Staff MapToDomain(this StaffGetDto staff)
        {
            return new Staff()
            {
                Id = staff.Id,
                LastName = staff.LastName,
                Names = staff.Names,
                Specialty = staff.Specialty,
                SpecialtyId = staff.SpecialtyId,
                SupplierId = staff.SupplierId
            };
        }

        public static StaffDto MapToDto(this Staff staff)
        {
            return new StaffDto()
            {
                Id = staff.Id,
                LastName = staff.LastName,
                Names = staff.Names,
                Description = staff.LastName + ", " + staff.Names,
                Specialty = new ParameterDto()
                {
                    Id = staff.SpecialtyId,
                    Description = staff.Specialty
                },
                Type = new ParameterDto()
                {
                    Id = staff.SpecialtyId,
                    Description = staff.Specialty
                },
                Supplier = staff.SupplierId == null ? null : new EntityDto()
                {
                    Id = (int)staff.SupplierId
                }
                
        };
        }
    }
}
