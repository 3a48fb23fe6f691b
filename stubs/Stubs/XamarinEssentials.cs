// Stand-in for the Xamarin.Essentials 1.8 device members the core calls (the served package throws
// on plain .NET): Preferences and SecureStorage kept in files under the app's data folder,
// Connectivity, DeviceInfo reporting Android, AppInfo, and Browser/Launcher/Vibration printing what
// they would do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// A JSON object in a file of the app's data folder: Environment.SpecialFolder.MyDocuments, the
    /// folder of the core's SQLite database, read on every access so the host can move it.
    /// On Linux .NET resolves MyDocuments to $XDG_DOCUMENTS_DIR if that directory exists, else the
    /// XDG_DOCUMENTS_DIR of user-dirs.dirs ($XDG_CONFIG_HOME or $HOME/.config) if it exists, else
    /// $HOME/Documents if it exists, else "" (then the files land in the current directory, as
    /// the database does). So a host sets XDG_DOCUMENTS_DIR to an existing folder.
    /// </summary>
    internal static class JsonFileStore
    {
        private static readonly object Lock = new object();

        public static T Read<T>(string fileName, Func<JsonObject, T> read)
        {
            lock (Lock)
                return read(Load(fileName));
        }

        public static void Update(string fileName, Action<JsonObject> change)
        {
            lock (Lock)
            {
                var data = Load(fileName);
                change(data);
                var path = PathOf(fileName);
                var folder = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder))
                    Directory.CreateDirectory(folder);
                var temporary = path + ".tmp";
                File.WriteAllText(temporary, data.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
                File.Move(temporary, path, true);
            }
        }

        private static string PathOf(string fileName)
            => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), fileName);

        private static JsonObject Load(string fileName)
        {
            var path = PathOf(fileName);
            if (!File.Exists(path))
                return new JsonObject();
            var text = File.ReadAllText(path);
            return string.IsNullOrWhiteSpace(text) ? new JsonObject() : JsonNode.Parse(text).AsObject();
        }
    }

    /// <summary>
    /// Typed settings in preferences.json. A value read as another type than it was written gives
    /// the default. Setting a null string removes the key.
    /// </summary>
    public static class Preferences
    {
        private const string FileName = "preferences.json";

        public static bool ContainsKey(string key) => JsonFileStore.Read(FileName, data => data.ContainsKey(key));

        public static void Remove(string key) => JsonFileStore.Update(FileName, data => data.Remove(key));

        public static void Clear() => JsonFileStore.Update(FileName, data => data.Clear());

        public static string Get(string key, string defaultValue) => Get<string>(key, defaultValue);
        public static bool Get(string key, bool defaultValue) => Get<bool>(key, defaultValue);
        public static int Get(string key, int defaultValue) => Get<int>(key, defaultValue);
        public static long Get(string key, long defaultValue) => Get<long>(key, defaultValue);
        public static double Get(string key, double defaultValue) => Get<double>(key, defaultValue);
        public static float Get(string key, float defaultValue) => Get<float>(key, defaultValue);

        /// <summary>Kept as DateTime.ToBinary, as Essentials does.</summary>
        public static DateTime Get(string key, DateTime defaultValue)
            => JsonFileStore.Read(FileName, data => data.TryGetPropertyValue(key, out var node) && node is JsonValue value && value.TryGetValue(out long binary)
                ? DateTime.FromBinary(binary)
                : defaultValue);

        public static void Set(string key, string value)
        {
            if (value == null)
                Remove(key);
            else
                Put(key, JsonValue.Create(value));
        }

        public static void Set(string key, bool value) => Put(key, JsonValue.Create(value));
        public static void Set(string key, int value) => Put(key, JsonValue.Create(value));
        public static void Set(string key, long value) => Put(key, JsonValue.Create(value));
        public static void Set(string key, double value) => Put(key, JsonValue.Create(value));
        public static void Set(string key, float value) => Put(key, JsonValue.Create(value));
        public static void Set(string key, DateTime value) => Put(key, JsonValue.Create(value.ToBinary()));

        private static T Get<T>(string key, T defaultValue)
            => JsonFileStore.Read(FileName, data => data.TryGetPropertyValue(key, out var node) && node is JsonValue value && value.TryGetValue(out T typed)
                ? typed
                : defaultValue);

        private static void Put(string key, JsonNode value)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            JsonFileStore.Update(FileName, data => data[key] = value);
        }
    }

    /// <summary>
    /// Kept in securestorage.json beside preferences.json. A plain, unencrypted file: it stands in
    /// for the device's key store and protects nothing.
    /// </summary>
    public static class SecureStorage
    {
        private const string FileName = "securestorage.json";

        /// <summary>Null when the key is not stored.</summary>
        public static Task<string> GetAsync(string key)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            return Task.FromResult(JsonFileStore.Read(FileName, data =>
                data.TryGetPropertyValue(key, out var node) && node is JsonValue value && value.TryGetValue(out string text) ? text : null));
        }

        public static Task SetAsync(string key, string value)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            if (value == null)
                throw new ArgumentNullException(nameof(value));
            JsonFileStore.Update(FileName, data => data[key] = JsonValue.Create(value));
            return Task.CompletedTask;
        }

        /// <summary>True if the key was stored.</summary>
        public static bool Remove(string key)
        {
            var removed = false;
            JsonFileStore.Update(FileName, data => removed = data.Remove(key));
            return removed;
        }

        public static void RemoveAll() => JsonFileStore.Update(FileName, data => data.Clear());
    }

    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4
    }

    public static class Connectivity
    {
        /// <summary>Internet unless the host or a test sets it (stand-in only: read-only on a device).</summary>
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _name;

        private DevicePlatform(string name)
        {
            _name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
        public static DevicePlatform UWP { get; } = new DevicePlatform("UWP");
        public static DevicePlatform Unknown { get; } = new DevicePlatform("Unknown");

        public static DevicePlatform Create(string name) => new DevicePlatform(name);

        public bool Equals(DevicePlatform other) => string.Equals(_name, other._name, StringComparison.Ordinal);
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
        public override string ToString() => _name ?? string.Empty;

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);
        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public static class DeviceInfo
    {
        /// <summary>Android unless a test sets another (stand-in only: read-only on a device).</summary>
        public static DevicePlatform Platform { get; set; } = DevicePlatform.Android;

        /// <summary>Android 11 unless a test sets another (stand-in only).</summary>
        public static Version Version { get; set; } = new Version(11, 0);
    }

    /// <summary>The version of the program that runs (the entry assembly).</summary>
    public static class AppInfo
    {
        /// <summary>Major.Minor.Build of the entry assembly, e.g. "1.0.0".</summary>
        public static string VersionString => EntryVersion.ToString(3);

        /// <summary>The revision of the entry assembly's version, e.g. "0".</summary>
        public static string BuildString => Math.Max(EntryVersion.Revision, 0).ToString();

        private static Version EntryVersion
        {
            get
            {
                var version = Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(1, 0, 0, 0);
                return new Version(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
            }
        }
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred = 0,
        External = 1
    }

    /// <summary>Prints "[browser] open URI" and adds the address to Opened.</summary>
    public static class Browser
    {
        public static IList<string> Opened { get; } = new List<string>();

        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri));
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode) => OpenAsync(new Uri(uri));
        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode) => OpenAsync(uri);

        public static Task OpenAsync(Uri uri)
        {
            lock (Opened)
                Opened.Add(uri.OriginalString);
            Console.WriteLine($"[browser] open {uri.OriginalString}");
            return Task.CompletedTask;
        }
    }

    /// <summary>Prints "[launcher] open URI" and adds the address to Opened.</summary>
    public static class Launcher
    {
        public static IList<string> Opened { get; } = new List<string>();

        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri));

        public static Task OpenAsync(Uri uri)
        {
            lock (Opened)
                Opened.Add(uri.OriginalString);
            Console.WriteLine($"[launcher] open {uri.OriginalString}");
            return Task.CompletedTask;
        }
    }

    public static class Vibration
    {
        public static void Vibrate() => Vibrate(TimeSpan.FromMilliseconds(500));
        public static void Vibrate(double duration) => Vibrate(TimeSpan.FromMilliseconds(duration));
        public static void Vibrate(TimeSpan duration) => Console.WriteLine($"[vibrate] {duration.TotalMilliseconds:0} ms");
        public static void Cancel() { }
    }

    public enum PermissionStatus
    {
        Unknown = 0,
        Denied = 1,
        Disabled = 2,
        Granted = 3,
        Restricted = 4
    }

    public static class Permissions
    {
        /// <summary>The host holds every permission: both calls give Granted.</summary>
        public abstract class BasePermission
        {
            public virtual Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(PermissionStatus.Granted);
            public virtual Task<PermissionStatus> RequestAsync() => Task.FromResult(PermissionStatus.Granted);
        }
    }
}
