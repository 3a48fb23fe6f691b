/*
 * Pairs a mobile option with its text value; UserDto.GetMobileOption looks entries up by OptionId.
 */
namespace Syletix.Claims.Core.Infrastructure.Services.Models.System
{
    public class MobileConfigurationDto
    {
        public OptionMobile OptionId { get; set; }
        public string Value { get; set; }
    }
}
