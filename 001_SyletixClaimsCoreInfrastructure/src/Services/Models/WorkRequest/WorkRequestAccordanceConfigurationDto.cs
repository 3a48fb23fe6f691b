using System;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest
{
    /// <summary>
    /// One variable to rate, as shown on the accordance screen.
    /// </summary>
    public class WorkRequestAccordanceConfigurationDto
    {
        public Guid Guid { get; set; }

        public string Description { get; set; }

        public int Order { get; set; }
    }
}
