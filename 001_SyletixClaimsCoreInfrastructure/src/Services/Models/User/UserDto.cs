/*
 * Signed-in user model combining staff, group, permissions, layouts, system and mobile options,
 * label texts and a profile picture. The Can* checks grant an action when a matching permission
 * has the flag set or when the group is an administrator. Permissions, and MobileOptions for
 * GetMobileOption, must be set before these lookups run.
 */
using System;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using System.Collections.Generic;
using System.Linq;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using System.Text.Json.Serialization;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.User
{
    public class UserDto
    {
        public int Id { get; set; }
        
        public string UserName { get; set; }

        /// <summary>
        /// Password is held here but has no field in UserGetDto.
        /// </summary>
        public string Password { get; set; }

        public StaffDto Staff { get; set; }

        public GroupDto Group { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime? DeletedDate { get; set; }

        public bool CanAuthorizeRequests { get; set; }

        public bool CanAuthorizeVouchers { get; set; }

        public bool CanCreateWorkOrder { get; set; }

        public bool CanCreateWorkOrderInternal { get; set; }

        public bool CanCreateWorkOrderExternal { get; set; }

        public bool CanAuthorizeInternalBudget { get; set; }
        
        public string Enterprise { get; set; }

        public List<PermissionDto> Permissions { get; set; }

        public LayoutDto Layout { get; set; }

        public IList<LayoutDto> Layouts { get; set; }

        public List<SystemConfigurationDto> SystemOptions { get; set; }

        public List<MobileConfigurationDto> MobileOptions { get; set; }

        public LabelConfigurationDto Labels { get; set; }

        public byte[] ProfilePicture { get; set; }

        /// <summary>
        /// Returns the first permission whose option matches, or null when none does. Permissions
        /// must not be null.
        /// </summary>
        public PermissionDto GetPermission(OptionMenu option)
        {
            return Permissions.FirstOrDefault(p => p.OptionId == option);
        }

        /// <summary>
        /// Permissions is scanned before Group, so a null Permissions list throws even for an
        /// administrator. Unlike GetPermission this checks every match: with entries {option,
        /// View=false} and {option, View=true} it returns true, while GetPermission returns the
        /// first.
        /// </summary>
        public bool CanView(OptionMenu option)
        {
            return Permissions.FirstOrDefault(p => p.OptionId == option && p.View) != null
                || (Group != null && Group.IsAdministrator);
        }

        /// <summary>
        /// Same rule as CanView, using the Edit flag; Create and Delete below follow it too.
        /// </summary>
        public bool CanEdit(OptionMenu option)
        {
            return Permissions.FirstOrDefault(p => p.OptionId == option && p.Edit) != null
                || (Group != null && Group.IsAdministrator);
        }

        public bool CanCreate (OptionMenu option)
        {
            return Permissions.FirstOrDefault(p => p.OptionId == option && p.Create) != null
                || (Group != null && Group.IsAdministrator);
        }

        public bool CanDelete(OptionMenu option)
        {
            return Permissions.FirstOrDefault(p => p.OptionId == option && p.Delete) != null
                || (Group != null && Group.IsAdministrator);
        }

        /// <summary>
        /// Returns the first entry for the option, or null when none exists.
        /// </summary>
        public MobileConfigurationDto GetMobileOption (OptionMobile option)
        {
            return MobileOptions.FirstOrDefault(x => x.OptionId == option);
        }

    }
}
