/*
 * MapToDomain flattens a fetched user into the domain entity. MapToDto rebuilds the full user view
 * from that entity plus separately loaded layouts, permissions, mobile options and system options,
 * and hands each list item to the matching mapping's MapToDto. Group, layout and staff data that
 * the entity holds as flat members are regrouped into nested DTOs. A third method copies new-user
 * registration data into a posting payload.
 */
using Syletix.Claims.Core.Infrastructure.Repository.Domain;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;
using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;
using Syletix.Claims.Core.Infrastructure.Services.Models.User;
using System.Collections.Generic;
using System.Linq;

namespace Syletix.Claims.Core.Infrastructure.Services.Mapping
{
    public static class UserMapping
    {
        public static User MapToDomain(this UserGetDto user)
        {
            if (user == null)
            {
                return null;
            }

            // Copies every member flat, including the staff and group members that MapToDto later
            // regroups.
            return new User()
            {
                Id = user.Id,
                ProfilePicture = user.ProfilePicture,
                UserName = user.UserName,
                CreatedDate = user.CreatedDate,
                DeletedDate = user.DeletedDate,
                CanAuthorizeRequest = user.CanAuthorizeRequest,
                CanAuthorizeVoucher = user.CanAuthorizeVoucher,
                CanGenerateWorkOrder = user.CanGenerateWorkOrder,
                CanGenerateExternalWorkOrder = user.CanGenerateExternalWorkOrder,
                CanGenerateInternalWorkOrder = user.CanGenerateInternalWorkOrder,
                CanAuthorizeInternalBudget = user.CanAuthorizeInternalBudget,
                Enterprise = user.Enterprise,
                GroupId = user.GroupId,
                Group = user.Group,
                LayoutId = user.LayoutId,
                StaffId = user.StaffId,
                StaffLastname = user.StaffLastname,
                StaffNames = user.StaffNames,
                StaffSpecialtyId = user.StaffSpecialtyId,
                StaffSpecialty = user.StaffSpecialty,
                IsAdministrator = user.IsAdministrator
            };
        }

        /// <summary>
        /// Only the user may be null. The four lists must be non-null, because Enumerable.Select
        /// throws ArgumentNullException on a null source; empty lists give empty collections.
        /// </summary>
        public static UserDto MapToDto(this User user, IList<UserLayout> layout, IList<Permission> permissions, IList<MobileConfiguration> mobileConfiguration, IList<SystemConfiguration> systemConfiguration)
        {
            if (user == null)
            {
                return null;
            }

            return new UserDto()
            {
                Id = user.Id,
                ProfilePicture = user.ProfilePicture,
                UserName = user.UserName,
                CreatedDate = user.CreatedDate,
                DeletedDate = user.DeletedDate,
                CanAuthorizeRequests = user.CanAuthorizeRequest,
                CanAuthorizeVouchers = user.CanAuthorizeVoucher,
                CanCreateWorkOrder = user.CanGenerateWorkOrder,
                CanCreateWorkOrderExternal = user.CanGenerateExternalWorkOrder,
                CanCreateWorkOrderInternal = user.CanGenerateInternalWorkOrder,
                CanAuthorizeInternalBudget = user.CanAuthorizeInternalBudget,
                Enterprise = user.Enterprise,
                Group = new GroupDto()
                {
                    Id = user.GroupId,
                    Description = user.Group,
                    IsAdministrator = user.IsAdministrator
                },
                Layout = user.LayoutId == null ? null : new LayoutDto
                {
                    Id = (System.Guid)user.LayoutId
                },
                Layouts = layout.Select(l => l.MapToDto()).ToList(),
                Staff = new StaffDto()
                {
                    Id = user.StaffId,
                    LastName = user.StaffLastname,
                    Names = user.StaffNames,
                    Description = user.StaffLastname + ", " + user.StaffNames,
                    Specialty = new ParameterDto()
                    {
                        Id = user.StaffSpecialtyId,
                        Description = user.StaffSpecialty
                    }
                },
                Permissions = permissions.Select(x => x.MapToDto()).ToList(),
                MobileOptions = mobileConfiguration.Select(x => x.MapToDto()).ToList(),
                SystemOptions = systemConfiguration.Select(x => x.MapToDto()).ToList()
            };
        }

        /// <summary>
        /// Copies the registration fields one to one; there is no null check.
        /// </summary>
        public static NewUserPostDto MapToNewUserPostDto(this NewUserDto user)
        {
            return new NewUserPostDto()
            {
                Username = user.Username,
                Password = user.Password,
                Names = user.Names,
                Lastname = user.Lastname,
                Document = user.Document,
                Email = user.Email,
                Phone = user.Phone
            };
        }
    }
}
