using System;

namespace Syletix.Claims.Core.Infrastructure.Services.Models
{
    /// <summary>
    /// One synchronized area with its last synchronization time and last error.
    /// </summary>
    public class SynchronizationListItem
    {
        public string Id { get; set; }

        public string Description { get; set; }

        public DateTime LastSynchronizationDate { get; set; }

        public string Errors { get; set; }
    }
}
