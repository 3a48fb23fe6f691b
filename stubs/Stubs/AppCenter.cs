// Stand-in for Microsoft.AppCenter, .Analytics and .Crashes (an analytics and crash service, not
// rebuilt here): only the members the core calls. Each writes what it would send to AppCenter.Output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        private static readonly object Lock = new object();
        private static TextWriter _output;

        /// <summary>Where reports are written; Console.Error (as it is at the time) unless set.</summary>
        public static TextWriter Output
        {
            get => _output ?? Console.Error;
            set => _output = value;
        }

        /// <summary>The user id sent with later reports.</summary>
        public static string UserId { get; private set; }

        public static void SetUserId(string userId) => UserId = userId;

        internal static void Write(string kind, string text, IDictionary<string, string> properties)
        {
            var details = properties == null || properties.Count == 0
                ? ""
                : " {" + string.Join(", ", properties.Select(p => $"{p.Key}={p.Value}")) + "}";
            lock (Lock)
                Output.WriteLine($"[appcenter {kind}] user={UserId} {text}{details}");
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
            => AppCenter.Write("event", name, properties);
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
            => AppCenter.Write("error", $"{exception?.GetType().Name}: {exception?.Message}", properties);
    }
}
