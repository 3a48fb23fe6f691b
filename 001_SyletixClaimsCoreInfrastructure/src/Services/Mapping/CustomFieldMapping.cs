using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.CustomField;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{
    /// <summary>
    /// Mapping
    /// </summary>
    public static class CustomFieldMapping
    {
        /// <summary>
        /// Maps the custom field to domain object
        /// </summary>
        /// <param name="customField">the custom field to map</param>
        /// <returns>the mapped custom field</returns>
        public static CustomField MapToDomain(this CustomFieldGetDto customField)
        {
            // FieldType stays a raw int here; MapToDto casts it to the enum.
            return new CustomField
            {
                EntityId = customField.EntityId,
                OptionMenu = customField.OptionMenu,
                Field = customField.Field,
                FieldType = customField.FieldType,
                Value = customField.Value,
            };
        }

        /// <summary>
        /// Maps the custom field to domain object
        /// </summary>
        /// <param name="customField">the custom field to map</param>
        /// <param name="optionMenu">the option menu</param>
        /// <param name="entityId">the entity id</param>
        /// <returns>the mapped custom field</returns>
        public static CustomField MapToDomain(this CustomFieldDto customField, OptionMenu optionMenu, int entityId)
        {
            // The option menu and entity come from the caller, since the screen object does not
            // carry them. The enum values are stored as ints.
            return new CustomField
            {
                OptionMenu = (int)optionMenu,
                EntityId = entityId,
                Field = customField.Field,
                FieldType = (int)customField.FieldType,
                Value = customField.Value,
            };
        }

        /// <summary>
        /// Maps the custom field to dto object
        /// </summary>
        /// <param name="customField">the custom field to map</param>
        /// <returns>the mapped custom field</returns>
        public static CustomFieldPostDto MapToPostDto(this CustomField customField)
        {
            // Only the field id and value are sent; the type, entity and option menu stay local.
            return new CustomFieldPostDto
            {
                Field = customField.Field,
                Value = customField.Value,
            };
        }

        /// <summary>
        /// Maps the custom field to dto object
        /// </summary>
        /// <param name="customField">the custom field to map</param>
        /// <returns>the mapped custom field</returns>
        public static CustomFieldDto MapToDto(this CustomField customField)
        {
            // Only Value is copied. Call Configure afterwards to fill the intermediate values and
            // the multi-choice list.
            return new CustomFieldDto
            {
                Field = customField.Field,
                Value = customField.Value,
                FieldType = (Models.FieldConfiguration.FieldType)customField.FieldType,
            };
        }
    }
}
