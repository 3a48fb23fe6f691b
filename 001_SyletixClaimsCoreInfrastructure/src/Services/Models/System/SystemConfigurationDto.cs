/*
 * One system setting: its parameter, an enabled flag and a text value.
 */
namespace Syletix.Claims.Core.Infrastructure.Services.Models.System
{
    public class SystemConfigurationDto
    {
        public SystemParameter Id { get; set; }
        public bool Enabled { get; set; }
        public string Value { get; set; }
    }
}
