/*
 * Logging contract with plain messages, errors with optional text and string key/value data, and
 * named events; the three settable delegate properties match the error and event call shapes.
 */
using System;
using System.Collections.Generic;

namespace Syletix.Claims.Core.Infrastructure.Logs
{
    public interface ILogger
    {
        void Log(string message);

        void LogError(Exception ex, string message = null);

        void LogError(Exception ex, string message = null, IDictionary<string, string> data = null);

        void TrackEvent(string eventName, IDictionary<string, string> data = null);


        Action<Exception, string> LogErrorAction { get; set; }

        Action<string, IDictionary<string, string>> TrackEventAction { get; set; }

        Action<Exception, string, IDictionary<string, string>> LogErrorActionData { get; set; }
    }
}
