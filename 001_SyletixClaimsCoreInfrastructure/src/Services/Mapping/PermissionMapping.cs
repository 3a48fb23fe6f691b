/*
 * Converts user permission entries between DTOs and the domain entity. The create, view, edit and
 * delete flags are carried unchanged, and null input returns null.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.User;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{

    public static class PermissionMapping
    {
        public static Permission MapToDomain(this PermissionGetDto permission)
        {
            if (permission == null)
            {
                return null;
            }

            // Id is taken from OptionId, so both hold the same value after this mapping.
            // Description is set to an empty string.
            return new Permission()
            {
                Id = permission.OptionId,
                Create = permission.Create,
                View = permission.View,
                Edit = permission.Edit,
                Delete = permission.Delete,
                Description = "",
                OptionId = permission.OptionId
            };
        }

        public static PermissionDto MapToDto(this Permission permission)
        {
            if (permission == null)
            {
                return null;
            }

            return new PermissionDto()
            {
                Id = permission.Id,
                Create = permission.Create,
                View = permission.View,
                Edit = permission.Edit,
                Delete = permission.Delete,
                OptionId = (Models.System.OptionMenu)permission.OptionId
            };
        }
    }
}
