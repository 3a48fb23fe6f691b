/*
 * Converts field configuration records three ways: from the fetched DTO into the domain entity,
 * from the entity into the outgoing DTO, and from a bare option into a default configuration.
 * Incoming data is copied unchanged. The outgoing conversion interprets the raw values: integer
 * codes become enums, the semicolon-separated option string becomes entries, and a category id
 * becomes a category reference. Default configurations get their menu and their view, edit and
 * required flags from the private helpers below.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.Category;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using Syletix.Claims.Core.Infrastructure.Services.Models.FieldConfiguration;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using System;
using System.Linq;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{
    public static class FieldConfigurationMapping
    {
        /// <summary>
        /// Copies each member one to one, so Options stays the raw string. There is no null check,
        /// so a null argument throws NullReferenceException.
        /// </summary>
        public static FieldConfiguration MapToDomain(this FieldConfigurationGetDto fieldConfiguration)
        {
            return new FieldConfiguration()
            {
                Field = fieldConfiguration.Field,
                Label = fieldConfiguration.Label,
                OptionMenu = fieldConfiguration.OptionMenu,
                CustomField = fieldConfiguration.CustomField,
                Type = fieldConfiguration.Type,
                Options = fieldConfiguration.Options,
                CategoryId = fieldConfiguration.CategoryId,
                CanView = fieldConfiguration.CanView,
                CanEdit = fieldConfiguration.CanEdit,
                Required = fieldConfiguration.Required
            };
        }

        public static FieldConfigurationDto MapToDto(this FieldConfiguration fieldConfiguration)
        {
            if (fieldConfiguration == null)
            {
                return null;
            }

            return new FieldConfigurationDto()
            {
                Field = (fieldConfiguration.CustomField == null) ? (Option)fieldConfiguration.Field : Option.CustomField,
                Label = fieldConfiguration.Label,
                OptionMenu = (OptionMenu)fieldConfiguration.OptionMenu,
                CustomField = fieldConfiguration.CustomField,
                Type = (FieldType)(fieldConfiguration.Type ?? 0),
                Options = !string.IsNullOrEmpty(fieldConfiguration.Options) && (fieldConfiguration.Type == (int)FieldType.Select || fieldConfiguration.Type == (int)FieldType.SelectMultiple) ?
                        fieldConfiguration.Options
                            .Split(';')
                            .Select(o => new EntityDto
                            {
                                Id = o.GetHashCode(),
                                Description = o.Trim()
                            }).ToList() :
                        null,
                Category = fieldConfiguration.CategoryId == null ?
                        null :
                        new CategoryDto
                        {
                            Id = (Guid)fieldConfiguration.CategoryId
                        },
                CanView = fieldConfiguration.CanView ,
                CanEdit = fieldConfiguration.CanEdit,
                Required = fieldConfiguration.Required
            };
        }

        /// <summary>
        /// Fills only the field, the menu and the three flags, so Label, Type, Options and Category
        /// stay at their defaults. For example, WRState gives menu WorkRequest, viewable, editable
        /// and not required.
        /// </summary>
        public static FieldConfigurationDto MapToDefaultFieldConfigurationDto(this Option option)
        {
            return new FieldConfigurationDto()
            {
                Field = option,
                OptionMenu = GetOptionMenu(option),
                CanView = GetDefaultCanView(option),
                CanEdit = GetDefaultCanEdit(option),
                Required = GetDefaultRequired(option)
            };
        }

        static OptionMenu GetOptionMenu(Option option)
        {
            // The listed work request options belong to the WorkRequest menu. Any other option,
            // including CustomField, maps to OptionMenu.None.
            return option switch
            {
                Option.WRNumber or Option.WRPetitioner or Option.WRUrgencyLevel or Option.WRGenerationDate or Option.WRRequiredDate or
                       Option.WRDetails or Option.WRCommentsSolution or
                       Option.WRAttendant or Option.WRState or Option.WRProject or Option.WRVouchers or Option.WRApprover or Option.WROwner
                    => OptionMenu.WorkRequest,
                _ => OptionMenu.None,
            };
        }

        /// <summary>
        /// Returns true whatever the option; the argument is not consulted.
        /// </summary>
        static bool GetDefaultCanView(Option option)
        {
            return true;
        }

        /// <summary>
        /// As with viewing, editing is allowed for every option.
        /// </summary>
        static bool GetDefaultCanEdit(Option option)
        {
            return true;
        }

        static bool GetDefaultRequired(Option option)
        {
            // Only number, petitioner, generation date and required date are mandatory. Other work
            // request options such as WRState are optional.
            return option switch
            {
                Option.WRNumber or Option.WRPetitioner or Option.WRGenerationDate or Option.WRRequiredDate => true,
                _ => false
            };
        }
    }
}
