/*
 * Holds display texts for domain terms, with singular and plural pairs for asset, part and task.
 */
namespace Syletix.Claims.Core.Infrastructure.Services.Models.System
{
    public class LabelConfigurationDto
    {
        public string Asset { get; set; }

        public string Assets { get; set; }

        public string Part { get; set; }

        public string Parts { get; set; }

        public string Task { get; set; }

        public string Tasks { get; set; }

        public string Project { get; set; }

        public string Shift { get; set; }

        public string Area { get; set; }

        public string Layout { get; set; }

        /// <summary>
        /// A string like every member here, so the dates are texts, not date values.
        /// </summary>
        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public string Attendant { get; set; }
    }
}
