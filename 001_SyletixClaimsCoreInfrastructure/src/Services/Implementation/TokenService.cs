/*
 * Issues and caches the bearer token used for REST calls. GetToken returns the token kept in
 * Preferences while its stored expiry is more than a minute away. Otherwise it logs in with a
 * password grant and stores the new token, its expiry and the user id. When both credentials were
 * passed in, it also saves them for later refreshes. GetStoredPassword supplies the saved password
 * when none is passed.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Syletix.Claims.Core.Infrastructure.Services.Exceptions;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models.User;
using Syletix.Claims.Core.Infrastructure.Services.Models.User.Token;
using Syletix.Claims.Core.Infrastructure.Services.RestInterfaces;
using Refit;
using Xamarin.Essentials;

namespace Syletix.Claims.Core.Infrastructure.Services.Implementation
{
    public class TokenService : RestServiceCaller, ITokenService
    {
        public async Task<string> GetToken(string username = null, string password = null)
        {
            var token = "";
            // The expiry is kept as local time in ddMMyyyyHHmm form, precise to the minute. A
            // stored value in any other form makes ParseExact throw FormatException.
            var tokenExpiration = Preferences.Get("tokenExpiration", null);
            
            var expireTime = tokenExpiration != null
                ? DateTime.ParseExact(tokenExpiration, "ddMMyyyyHHmm", CultureInfo.InvariantCulture)
                : DateTime.Now;

            // The token is refreshed once less than a minute remains. Example: a 3600-second token
            // issued at 10:15:30 is stored as 11:15, so any call after 11:14:00 logs in again.
            // While the token is still valid, the username and password arguments are not used.
            if (tokenExpiration == null || (expireTime - DateTime.Now).TotalMinutes < 1)
            {
                var api = BuildRestClientService<ITokenRestService>(30);
                try
                {
                    var authorizationToken = await api.Login(new SyletixAuthorizationModelDto
                    {
                        GrantType = "password",
                        UserName = username ?? Preferences.Get("username", ""),
                        Password = password ?? await GetStoredPassword(),
                        DeviceId = "claims"
                    });
                    Preferences.Set("token", authorizationToken.AccessToken);
                    Preferences.Set(
                        "tokenExpiration", DateTime.Now.AddSeconds(authorizationToken.ExpiresIn).ToString("ddMMyyyyHHmm", CultureInfo.InvariantCulture)
                    );
                    Preferences.Set("userId", authorizationToken.UserID);

                    // Credentials are saved only when the caller passed both. A refresh that fell
                    // back to the stored values leaves them as they are.
                    if ((username != null) && (password != null))
                    {
                        Preferences.Set("username", username);
                        await SecureStorage.SetAsync("password", password);
                        Preferences.Remove("password");
                    }

                    token = authorizationToken.AccessToken;
                }
                catch (ApiException)
                {
                    // Any API error response from the login, such as a rejected password, becomes
                    // InvalidGrantException without the response detail. Network failures and
                    // other exception types are not caught here.
                    throw new InvalidGrantException();
                }
               
            }
            else
            {
                token = Preferences.Get("token", "");
            }

            return token;
        }

        /// <summary>
        /// Performs the same lookup as the copies in the other services. It reads SecureStorage
        /// first, moves a password kept in Preferences into it once, and returns an empty string
        /// when none exists.
        /// </summary>
        private static async Task<string> GetStoredPassword()
        {
            var password = await SecureStorage.GetAsync("password");
            if (password == null && Preferences.ContainsKey("password"))
            {
                password = Preferences.Get("password", "");
                await SecureStorage.SetAsync("password", password);
                Preferences.Remove("password");
            }
            return password ?? "";
        }
    }
}
