/*
 * Converts layout records into one of two domain types, Layout or UserLayout, and converts each
 * back into the same LayoutDto shape. The same six members pass through every method. Only the
 * outgoing DTO adds a Disabled flag, which comes from the caller rather than the entity. None of
 * the methods checks for null.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{
    public static class LayoutMapping
    {
        public static Layout MapToDomain(this LayoutGetDto layout)
        {
            return new Layout()
            {
                Id = layout.Id,
                Description = layout.Description,
                Parent = layout.Parent,
                Level = layout.Level,
                Sequence = layout.Sequence,
                Path = layout.Path
            };
        }

        /// <summary>
        /// Same copy as MapToDomain, but the result is a UserLayout.
        /// </summary>
        public static UserLayout MapToUserLayoutDomain(this LayoutGetDto layout)
        {
            return new UserLayout()
            {
                Id = layout.Id,
                Description = layout.Description,
                Parent = layout.Parent,
                Level = layout.Level,
                Sequence = layout.Sequence,
                Path = layout.Path
            };
        }

        /// <summary>
        /// disabled defaults to false, so callers that omit it get an enabled layout; the entity
        /// holds no such flag.
        /// </summary>
        public static LayoutDto MapToDto(this Layout layout, bool disabled = false)
        {
            return new LayoutDto()
            {
                Id = layout.Id,
                Description = layout.Description,
                Parent = layout.Parent,
                Level = layout.Level,
                Sequence = layout.Sequence,
                Path = layout.Path,
                Disabled = disabled
            };
        }

        /// <summary>
        /// Overload for UserLayout with identical output, so both layout types produce the same
        /// DTO.
        /// </summary>
        public static LayoutDto MapToDto(this UserLayout layout, bool disabled = false)
        {
            return new LayoutDto()
            {
                Id = layout.Id,
                Description = layout.Description,
                Parent = layout.Parent,
                Level = layout.Level,
                Sequence = layout.Sequence,
                Path = layout.Path,
                Disabled = disabled
            };
        }
    }
}
