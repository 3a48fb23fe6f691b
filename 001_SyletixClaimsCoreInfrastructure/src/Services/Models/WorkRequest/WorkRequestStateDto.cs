/*
 * Pairs one work request state with the staff member and the date it was recorded. It also exposes
 * the date as short relative text for display.
 */
using System;

using Syletix.Claims.Core.FwkMobile.Support;
using Syletix.Claims.Core.Infrastructure.Services.Models.Entity;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest
{
    public class WorkRequestStateDto
    {
        public StaffDto Staff { get; set; }
        public DateTime Date { get; set; }

        /// <summary>
        /// Recomputed on every read, so changing Date updates it.
        /// </summary>
        public string DateString => Date.ToShortRelativeFormat();

        public string Description { get; set; }
    }
}
