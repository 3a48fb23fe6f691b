using System;
using System.Globalization;
using System.Threading.Tasks;
using Syletix.Claims.Core.FwkMobile.Services;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.Infrastructure.Services.Models;
using Syletix.Claims.Core.Infrastructure.Support;
using MvvmCross;
using Xamarin.Essentials;

namespace Syletix.Claims.Core.Infrastructure.Services
{
    /// <summary>
    /// Base of the services: runs their work, records each synchronization's time and error, and
    /// reads the signed-in user's token and id.
    /// </summary>
    public abstract class BaseService : RestServiceCaller, IBaseService
    {
        private const string DateFormat = "ddMMyyyyHHmmss";

        private string _lastError;

        /// <summary>
        /// Services that take no part in synchronization keep this.
        /// </summary>
        public virtual Task<bool> Synchronize(bool forceSync, CurrentlySyncing currentlySyncing = null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// A synchronization makes no server call in offline mode or without internet, and is
        /// skipped when the last one is more recent than the active interval unless forced.
        /// </summary>
        protected async Task<T> ExecuteService<T>(Func<Task<T>> func, ServiceExecutionMode mode = ServiceExecutionMode.Query, bool forceSync = false)
        {
            if (mode == ServiceExecutionMode.Synchronization)
            {
                if (!Utils.HasInternetConnection())
                    return default(T);

                if (!forceSync && DateTime.Now.Subtract(GetLastSynchronizationDate()).TotalMinutes < Constants.SynchronizationAppActiveInterval)
                    return default(T);
            }

            try
            {
                var result = await func();
                if (mode == ServiceExecutionMode.Synchronization)
                {
                    Preferences.Set(GetType().Name, DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture));
                    _lastError = null;
                }
                return result;
            }
            catch (Exception e)
            {
                if (mode == ServiceExecutionMode.Synchronization)
                    _lastError = e.Message;
                throw;
            }
        }

        public DateTime GetLastSynchronizationDate()
        {
            var value = Preferences.Get(GetType().Name, null);
            return value != null && DateTime.TryParseExact(value, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                ? date
                : DateTime.MinValue;
        }

        public string GetLastError()
        {
            return _lastError;
        }

        public Task<string> GetToken(string username = null, string password = null)
        {
            return Mvx.IoCProvider.Resolve<ITokenService>().GetToken(username, password);
        }

        public Task<bool> IsCompatible()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// The token call keeps the user id as text ("userId").
        /// </summary>
        public int GetCurrentUserId()
        {
            return int.TryParse(Preferences.Get("userId", "0"), out var id) ? id : 0;
        }
    }
}
