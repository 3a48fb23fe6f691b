/*
 * Routes errors and events through replaceable delegates, with one shared instance built by the
 * static constructor. The instance constructor wires LogErrorAction to format the exception and
 * pass it to Log. TrackEventAction and LogErrorActionData start null, so calls that use them do
 * nothing until a caller assigns them.
 */
using System;
using System.Collections.Generic;

namespace Syletix.Claims.Core.Infrastructure.Logs
{
    public class Logger : ILogger
    {
        public static ILogger Instance { get; }

        static Logger()
        {
            Instance = new Logger();
        }

        public Logger()
        {
            LogErrorAction = (ex, eventName) =>
            {
                Log((eventName ?? "Error:") + ex.Message + " - " + ex.StackTrace);
            };
        }
        public Action<Exception, string> LogErrorAction { get; set; }
        public Action<string, IDictionary<string, string>> TrackEventAction { get; set; }
        public Action<Exception, string, IDictionary<string, string>> LogErrorActionData { get; set; }

        public void Log(string message)
        {
        }

        public void LogError(Exception ex, string message = null)
        {
            LogErrorAction?.Invoke(ex, message);
        }

        /// <summary>
        /// The three-argument overload uses LogErrorActionData rather than LogErrorAction.
        /// </summary>
        public void LogError(Exception ex, string message = null, IDictionary<string, string> data = null)
        {
            LogErrorActionData?.Invoke(ex, message, data);
        }

        public void TrackEvent(string eventName, IDictionary<string, string> data = null)
        {
            TrackEventAction?.Invoke(eventName, data);
        }
    }
}
