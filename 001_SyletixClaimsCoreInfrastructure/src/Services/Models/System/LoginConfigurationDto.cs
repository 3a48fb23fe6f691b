/*
 * Holds a single login setting, the RegisterUser flag.
 */
namespace Syletix.Claims.Core.Infrastructure.Services.Models.System
{
    public class LoginConfigurationDto
    {
        public bool RegisterUser { get; set; }
    }
}
