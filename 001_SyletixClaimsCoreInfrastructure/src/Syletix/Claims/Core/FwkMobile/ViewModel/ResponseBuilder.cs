/*
 * Runs an asynchronous call behind a loading indicator and turns any exception into a user alert
 * instead of letting it propagate. Callers get the call's result, or default(TResult) after a
 * handled failure, so a null or zero result can mean either outcome.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Syletix.Claims.Core.Infrastructure.Localization;
using Syletix.Claims.Core.Infrastructure.Logs;
using Syletix.Claims.Core.Infrastructure.Services.Exceptions;
using MvvmCross.Base;
using Xamarin.Essentials;

namespace Syletix.Claims.Core.FwkMobile.ViewModel
{
    public class ResponseBuilder
    {
        public static async Task<TResult> ExecuteAsync<TResult>(Func<Task<TResult>> func, bool showProgress = false)
        {
            try
            {
                // Disposing the loading dialog closes it on success; the finally block also hides
                // it on every path.
                using (UserDialogs.Instance.Loading(AppResources.Loading, showProgress: showProgress))
                {
                    return await func().ConfigureAwait(false);
                }
            }
            catch (BusinessException ex)
            {
                await UserDialogs.Instance.AlertAsync(ex.Message, AppResources.Warning, AppResources.Ok);
            }
            catch (InvalidGrantException)
            {
                await UserDialogs.Instance.AlertAsync(AppResources.InvalidCredentials, AppResources.Warning, AppResources.Ok);
            }
            catch (Refit.ApiException ex)
            {
                string message = string.Format(AppResources.UnexpectedError, ex.Message);
                // Prefers the server's ExceptionMessage JSON field; content that can't be parsed
                // or lacks that field throws here, and the formatted fallback is kept.
                try
                {
                    message = Newtonsoft.Json.Linq.JObject.Parse(ex.Content)["ExceptionMessage"].ToString();
                }
                catch (Exception) { }
                
                await UserDialogs.Instance.AlertAsync(message, AppResources.Error, AppResources.Ok);
            }
            catch (Exception ex)
            {
                // Only unexpected exceptions are logged; the typed cases above are treated as
                // user-facing messages.
                Logger.Instance.LogError(ex, "Error in ResponseBuilder");
                await UserDialogs.Instance.AlertAsync(ex.Message, AppResources.Error, AppResources.Ok);
            }
            finally
            {
                try
                {
                    UserDialogs.Instance.HideLoading();
                }
                catch (Exception) { }
            }
            

            return default(TResult);
        }
    }
}
