/*
 * Describes a parameter type with a string id, a description and five strings named like
 * ParameterDto's five values.
 */
namespace Syletix.Claims.Core.Infrastructure.Services.Models.Parameter
{
    public class ParameterTypeDto
    {
        public string Id { get; set; }
        public string Description { get; set; }
        public string Parameter1 { get; set; }
        public string Parameter2 { get; set; }
        public string Parameter3 { get; set; }
        public string Parameter4 { get; set; }
        public string Parameter5 { get; set; }
    }
}
