/*
 * Login request fields; Refit's AliasAs gives them the snake-case names grant_type, username,
 * password and device_id used in form-encoded bodies.
 */
using Refit;


namespace Syletix.Claims.Core.Infrastructure.Services.Models.User.Token
{
    public class SyletixAuthorizationModelDto
    {

        [AliasAs("grant_type")]
        public string GrantType { get; set; }

        [AliasAs("username")]
        public string UserName { get; set; }

        [AliasAs("password")]
        public string Password { get; set; }

        [AliasAs("device_id")]
        public string DeviceId { get; set; }

    }
}
