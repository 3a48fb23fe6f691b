namespace Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest
{
    /// <summary>
    /// Alarm contact of a work request as shown and edited on screen.
    /// </summary>
    public class WorkRequestAlarmDto : IListItem
    {
        /// <summary>
        /// Local id; 0 for a contact added on screen and not stored yet.
        /// </summary>
        public int Id { get; set; }

        public int Number { get; set; }

        public string Phone { get; set; }

        public string Characteristic { get; set; }

        public string User { get; set; }

        public string NumberString => Number.ToString();

        public bool CanBeSwiped { get; set; }

        public bool Selected { get; set; }

        public bool CurrentlySelected { get; set; }

        public bool CanBeSelected => true;
    }
}
