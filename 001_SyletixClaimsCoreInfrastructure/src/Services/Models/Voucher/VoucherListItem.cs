/*
 * Presents one voucher as a list row: the raw fields plus read-only computed values for binding.
 * State and StateColor come from SynchronizationState, giving "S" in green once synchronized and
 * "N" in red otherwise. The date, number and authorization texts are built from localized
 * resources and a short relative date format. Every computed property is recalculated on each
 * read, so changing a source property is reflected on the next get.
 */
using System;

using Syletix.Claims.Core.FwkMobile.Support;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Repository.Domain;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.Voucher
{
    public class VoucherListItem
    {
        public int Id { get; set; }

        public int Number { get; set; }

        public string Responsible { get; set; }

        public string VoucherType { get; set; }

        public string VoucherTypeParameter1 { get; set; }

        public DateTime CreatedDate { get; set; }

        public bool? Authorization { get; set; }

        public string Details { get; set; }

        /// <summary>
        /// The comparison is exact and case-sensitive, so null, "pri" or any other value returns
        /// false.
        /// </summary>
        public bool ShowAuthorization { get { return VoucherTypeParameter1 == "PRI"; } }

        public string State
        {
            get
            {
                string value = "N";
                // Every state other than Synchronized, including the enum's default, leaves "N".
                if (this.SynchronizationState.Equals(SynchronizationState.Synchronized))
                    value = "S";
                return value;
            }
        }

        public global::System.Drawing.Color StateColor
        {
            get
            {
                // Both colors are fully opaque, since three-argument FromArgb sets alpha to 255.
                // The default is the red tone, and the green one is used only when synchronized.
                global::System.Drawing.Color value = global::System.Drawing.Color.FromArgb(241, 99, 100);
                if (this.SynchronizationState.Equals(SynchronizationState.Synchronized))
                    value = global::System.Drawing.Color.FromArgb(103, 191, 116);
                return value;
            }
        }

        /// <summary>
        /// Gets voucher created date string.
        /// </summary>
        public string Date => CreatedDate.ToShortRelativeFormat();

        /// <summary>
        /// For Number 42 this gives the localized Num text followed by a space and "42".
        /// </summary>
        public string NumberString => $"{AppResources.Num} {Number}";

        public string AuthorizationString
        {
            get
            {
                // A null value maps to the ToAuthorize text. Otherwise true maps to Authorized and
                // false to NotAuthorized.
                if (Authorization == null)
                    return AppResources.ToAuthorize;

                return Authorization == true ? AppResources.Authorized : AppResources.NotAuthorized;
            }
        }

        public SynchronizationState SynchronizationState { get; set; }
    }
}
