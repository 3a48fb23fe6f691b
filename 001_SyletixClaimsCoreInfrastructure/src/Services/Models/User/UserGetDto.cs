/*
 * JSON form of a user, with staff and group flattened into id and name fields and permissions,
 * layouts and configuration sets as nested lists. Several names differ from UserDto's, such as
 * canGenerateWorkOrder against CanCreateWorkOrder and canAuthorizeRequest against
 * CanAuthorizeRequests.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Syletix.Claims.Core.Infrastructure.Services.Models.Layout;
using Syletix.Claims.Core.Infrastructure.Services.Models.System;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.User
{
    public class UserGetDto
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("username")]
        public string UserName { get; set; }

        /// <summary>
        /// Not nullable, so a missing staffId still reads as a number; staff names, last name and
        /// specialty follow as separate fields.
        /// </summary>
        [JsonPropertyName("staffId")]
        public int StaffId { get; set; }

        [JsonPropertyName("staffNames")]
        public string StaffNames { get; set; }

        [JsonPropertyName("staffLastname")]
        public string StaffLastname { get; set; }

        [JsonPropertyName("staffSpecialtyId")]
        public int StaffSpecialtyId { get; set; }

        [JsonPropertyName("staffSpecialty")]
        public string StaffSpecialty { get; set; }

        [JsonPropertyName("groupId")]
        public int GroupId { get; set; }

        [JsonPropertyName("group")]
        public string Group { get; set; }

        /// <summary>
        /// Group administration arrives as its own flag beside groupId and group.
        /// </summary>
        [JsonPropertyName("isAdministrator")]
        public bool IsAdministrator { get; set; }

        [JsonPropertyName("createdDate")]
        public DateTime CreatedDate { get; set; }

        [JsonPropertyName("deletedDate")]
        public DateTime? DeletedDate { get; set; }

        [JsonPropertyName("canAuthorizeRequest")]
        public bool CanAuthorizeRequest { get; set; }

        [JsonPropertyName("canAuthorizeVoucher")]
        public bool CanAuthorizeVoucher { get; set; }

        [JsonPropertyName("canGenerateWorkOrder")]
        public bool CanGenerateWorkOrder { get; set; }

        [JsonPropertyName("canGenerateInternalWorkOrder")]
        public bool CanGenerateInternalWorkOrder { get; set; }

        [JsonPropertyName("canGenerateExternalWorkOrder")]
        public bool CanGenerateExternalWorkOrder { get; set; }

        [JsonPropertyName("canAuthorizeInternalBudget")]
        public bool CanAuthorizeInternalBudget { get; set; }
        
        [JsonPropertyName("enterprise")]
        public string Enterprise { get; set; }

        [JsonPropertyName("permissions")]
        public IEnumerable<PermissionGetDto> Permissions { get; set; }

        /// <summary>
        /// Nullable, so a user may have no layout id; the nodes themselves come in layout as a flat
        /// list.
        /// </summary>
        [JsonPropertyName("layoutId")]
        public Guid? LayoutId { get; set; }

        [JsonPropertyName("layout")]
        public IEnumerable<LayoutGetDto> Layout { get; set; }

        /// <summary>
        /// The system and mobile settings come as lists of their JSON forms, keyed by number.
        /// </summary>
        [JsonPropertyName("systemConfiguration")]
        public IEnumerable<SystemConfigurationGetDto> SystemConfiguration { get; set; }

        [JsonPropertyName("mobileConfiguration")]
        public IEnumerable<MobileConfigurationGetDto> MobileConfiguration { get; set; }

        [JsonPropertyName("labelConfiguration")]
        public LabelConfigurationGetDto LabelConfiguration { get; set; }

        /// <summary>
        /// System.Text.Json reads a byte array from a base64 string.
        /// </summary>
        [JsonPropertyName("profilePicture")]
        public byte[] ProfilePicture { get; set; }

        /// <summary>
        /// Has no counterpart in UserDto.
        /// </summary>
        [JsonPropertyName("loginConfiguration")]
        public LoginConfigurationGetDto LoginConfiguration { get; set; }
    }
}
