using System.Collections.Generic;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest
{
    /// <summary>
    /// What the alarm form opens with: the request's alarms, and the alarm to edit, or null for a
    /// new one.
    /// </summary>
    public class WorkRequestAddAlarmDto
    {
        public IList<WorkRequestAlarmDto> Alarms { get; set; }

        public WorkRequestAlarmDto Alarm { get; set; }
    }
}
