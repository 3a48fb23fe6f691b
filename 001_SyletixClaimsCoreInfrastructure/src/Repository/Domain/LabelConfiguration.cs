/*
 * SQLite row holding display text for entity and field names, with singular and plural pairs for
 * assets, parts and tasks. Unlike most other domain rows, its properties carry no DataMember
 * attributes.
 */
using Syletix.Claims.Core.FwkMobile.Repository.Domain;
using SQLite;

namespace Syletix.Claims.Core.Infrastructure.Repository.Domain
{
    public class LabelConfiguration : IEntity
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        /// <summary>
        /// Each property is a separate label string, and singular and plural forms are set
        /// independently.
        /// </summary>
        public string Asset { get; set; }
        public string Assets { get; set; }
        public string Part { get; set; }
        public string Parts { get; set; }
        public string Task { get; set; }
        public string Tasks { get; set; }
        public string Project { get; set; }
        public string Shift { get; set; }
        public string Area { get; set; }
        public string Plant { get; set; }
        public string Sector { get; set; }
        public string Location { get; set; }
        public string FunctionalGroup { get; set; }
        public string Layout { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string Attendant { get; set; }
    }
}
