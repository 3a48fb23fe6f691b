/*
 * Copies label configuration text between the fetched DTO, the domain entity and the outgoing DTO,
 * member for member. The same thirteen members are copied in each direction without renaming or
 * transformation. Both directions return null for null input.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{
    public static class LabelMapping
    {
        /// <summary>
        /// Null in, null out, so a missing label configuration stays missing rather than becoming
        /// an empty one.
        /// </summary>
        public static LabelConfiguration MapToDomain(this LabelConfigurationGetDto label)
        {
            if (label == null)
            {
                return null;
            }

            return new LabelConfiguration()
            {
                Asset = label.Asset,
                Assets = label.Assets,
                Part = label.Part,
                Parts = label.Parts,
                Task = label.Task,
                Tasks = label.Tasks,
                Project = label.Project,
                Shift = label.Shift,
                Area = label.Area,
                Layout = label.Layout,
                StartDate = label.StartDate,
                EndDate = label.EndDate,
                Attendant = label.Attendant
            };
        }

        /// <summary>
        /// Mirrors MapToDomain. A new label member has to be added to both methods, or it is
        /// dropped in one direction.
        /// </summary>
        public static LabelConfigurationDto MapToDto(this LabelConfiguration label)
        {
            if (label == null)
            {
                return null;
            }

            return new LabelConfigurationDto()
            {
                Asset = label.Asset,
                Assets = label.Assets,
                Part = label.Part,
                Parts = label.Parts,
                Task = label.Task,
                Tasks = label.Tasks,
                Project = label.Project,
                Shift = label.Shift,
                Area = label.Area,
                Layout = label.Layout,
                StartDate = label.StartDate,
                EndDate = label.EndDate,
                Attendant = label.Attendant
            };
        }
    }
}
