/*
 * Describes one permission as four access flags (view, edit, create, delete) tied to a menu
 * option.
 */
using Syletix.Claims.Core.Infrastructure.Services.Models.System;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.User
{
    public class PermissionDto
    {
        public int Id { get; set; }
        public bool View { get; set; }
        public bool Edit { get; set; }
        public bool Create { get; set; }
        public bool Delete { get; set; }
        /// <summary>
        /// This is an OptionMenu value here, while PermissionGetDto holds the option as a plain
        /// integer.
        /// </summary>
        public OptionMenu OptionId { get; set; }
    }
}
