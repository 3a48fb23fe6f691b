using Syletix.Claims.Core.Infrastructure.Services.Models.Parameter;

namespace Syletix.Claims.Core.Infrastructure.Services.Models.WorkRequest
{
    /// <summary>
    /// An accordance on screen: either the general one of a request (Accordance, Rating, Type,
    /// Details) or the rating of one variable (Configuration, Rating, Details).
    /// </summary>
    public class WorkRequestAccordanceDto
    {
        /// <summary>
        /// True when the requester is satisfied.
        /// </summary>
        public bool Accordance { get; set; }

        public double Rating { get; set; }

        /// <summary>
        /// Accordance type, a "TC" parameter.
        /// </summary>
        public ParameterDto Type { get; set; }

        public string Details { get; set; }

        public WorkRequestAccordanceConfigurationDto Configuration { get; set; }
    }
}
