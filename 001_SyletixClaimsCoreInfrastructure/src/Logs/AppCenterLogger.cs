/*
 * Reports exceptions and named events to App Center and also writes a line through the shared
 * Logger.Instance. Each call first sets the App Center user id to userDetails, so reports made
 * after it are attributed to that value until another call changes it.
 */
using System;
using System.Collections.Generic;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace Syletix.Claims.Core.Infrastructure.Logs
{
    public static class AppCenterLogger
    {
        public static void LogError(Exception ex, string userDetails, string eventName = null, IDictionary<string, string> data = null)
        {
            // A null eventName becomes a default label, used in both the log line and the "Event:"
            // property.
            var evName = eventName ?? "Exception caught.";

            Logger.Instance.Log(evName + " " + ex.Message + " - " + ex.StackTrace);

            AppCenter.SetUserId(userDetails);

            if (data == null)
                data = new Dictionary<string, string>
                {
                    {"Environment:", "Beta"},
                    {"Event:", evName},
                    {"User / CompanyId:", userDetails},
                    {"Inner Exception", ex.InnerException?.Message ?? string.Empty},
                    {"StackTrace", ex.StackTrace ?? string.Empty }

                };
            else
            {
                var result = new Dictionary<string, string>
                {
                    {"Environment:", "Beta"},
                    {"Event:", evName},
                    {"User / CompanyId:", userDetails},
                    {"Inner Exception", ex.InnerException?.Message ?? string.Empty},
                    {"StackTrace", ex.StackTrace ?? string.Empty },

                };
                // Caller keys get an "Extra_" prefix so they cannot clash with the fixed keys; for
                // example {"Claim":"7"} is sent as "Extra_Claim". The keys in data are distinct,
                // so Add never meets a duplicate.
                foreach (var pair in data)
                {
                    data.TryGetValue(pair.Key, out var val);
                    result.Add("Extra_" + pair.Key, val);
                }

                data = result;
            }

            Crashes.TrackError(ex, data);

        }

        /// <summary>
        /// The caller's properties are sent unchanged, and a null name falls back to the same
        /// default text in both the log line and the event.
        /// </summary>
        public static void LogEvent(string eventName, string userDetails, IDictionary<string, string> data)
        {
            Logger.Instance.Log(eventName ?? "Event trace.");

            AppCenter.SetUserId(userDetails);
            Analytics.TrackEvent(eventName ?? "Event trace.", data);
        }
    }
}
