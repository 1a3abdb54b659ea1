// Stand-in for .NET MAUI Essentials (Microsoft.Maui.Storage/Networking/ApplicationModel/Devices/Media/Accessibility) on one machine:
// Preferences and SecureStorage in JSON files under the app-data folder, outside actions reported to the host. No drawing or layout; written for TalvoDex.Mobile.
using System.Text.Json;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Storage
{
    /// <summary>App folders on this machine. AppDataDirectory is $TALVODEX_APPDATA when set, else a folder under the user's local data.</summary>
    public static class FileSystem
    {
        public const string AppDataEnvironmentVariable = "TALVODEX_APPDATA";

        public static string AppDataDirectory
        {
            get
            {
                var env = Environment.GetEnvironmentVariable(AppDataEnvironmentVariable);
                // Unlike MAUI, where the platform fixes the app-data folder, the folder here comes
                // from the TALVODEX_APPDATA environment variable or else from the user's local
                // application data, and every read creates the folder when it is missing.
                var dir = !string.IsNullOrWhiteSpace(env) ? env : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "TalvoDex.Mobile");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string CacheDirectory
        {
            get { var d = Path.Combine(AppDataDirectory, "cache"); Directory.CreateDirectory(d); return d; }
        }

        /// <summary>A file shipped with the app: looked up beside the program, then under its Resources/Raw folder.</summary>
        public static Task<Stream> OpenAppPackageFileAsync(string filename)
        {
            foreach (var p in new[] { Path.Combine(AppContext.BaseDirectory, filename), Path.Combine(AppContext.BaseDirectory, "Resources", "Raw", filename) })
                if (File.Exists(p)) return Task.FromResult<Stream>(File.OpenRead(p));
            throw new FileNotFoundException($"App package file not found: {filename}", filename);
        }
    }

    /// <summary>A small JSON key/value file (one per store), written at each change.</summary>
    internal sealed class JsonStore
    {
        private readonly string _fileName;
        private static readonly object _lock = new();
        public JsonStore(string fileName) { _fileName = fileName; }
        private string PathName => Path.Combine(FileSystem.AppDataDirectory, _fileName);

        private Dictionary<string, string> Load()
        {
            try { return File.Exists(PathName) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(PathName)) ?? new() : new(); }
            catch (JsonException) { return new(); }
        }

        private void Save(Dictionary<string, string> d) => File.WriteAllText(PathName, JsonSerializer.Serialize(d, new JsonSerializerOptions { WriteIndented = true }));

        public string? Get(string key) { lock (_lock) return Load().TryGetValue(key, out var v) ? v : null; }
        public bool Contains(string key) { lock (_lock) return Load().ContainsKey(key); }
        public void Set(string key, string? value) { lock (_lock) { var d = Load(); if (value == null) d.Remove(key); else d[key] = value; Save(d); } }
        public bool Remove(string key) { lock (_lock) { var d = Load(); var r = d.Remove(key); Save(d); return r; } }
        public void Clear() { lock (_lock) Save(new()); }
    }

    /// <summary>Preferences kept in preferences.json under FileSystem.AppDataDirectory (sharedName picks another file).</summary>
    public static class Preferences
    {
        private static JsonStore Store(string? sharedName) => new(sharedName == null ? "preferences.json" : $"preferences.{sharedName}.json");

        public static bool ContainsKey(string key, string? sharedName = null) => Store(sharedName).Contains(key);
        public static void Remove(string key, string? sharedName = null) => Store(sharedName).Remove(key);
        public static void Clear(string? sharedName = null) => Store(sharedName).Clear();

        public static T Get<T>(string key, T defaultValue, string? sharedName = null)
        {
            var raw = Store(sharedName).Get(key);
            if (raw == null) return defaultValue;
            // Any type that System.Text.Json can read back is accepted here, and a stored value
            // that fails to parse gives the default; MAUI's Preferences takes only a fixed set of
            // types and throws NotSupportedException for others.
            try { return JsonSerializer.Deserialize<T>(raw)!; }
            catch (JsonException) { return defaultValue; }
        }

        public static void Set<T>(string key, T value, string? sharedName = null)
        {
            if (value == null) { Store(sharedName).Remove(key); return; }
            Store(sharedName).Set(key, JsonSerializer.Serialize(value));
        }

        public static string? Get(string key, string? defaultValue, string? sharedName = null) => Get<string?>(key, defaultValue, sharedName);
        public static bool Get(string key, bool defaultValue, string? sharedName = null) => Get<bool>(key, defaultValue, sharedName);
        public static int Get(string key, int defaultValue, string? sharedName = null) => Get<int>(key, defaultValue, sharedName);
        public static long Get(string key, long defaultValue, string? sharedName = null) => Get<long>(key, defaultValue, sharedName);
        public static double Get(string key, double defaultValue, string? sharedName = null) => Get<double>(key, defaultValue, sharedName);
        public static DateTime Get(string key, DateTime defaultValue, string? sharedName = null) => Get<DateTime>(key, defaultValue, sharedName);
        public static void Set(string key, string? value, string? sharedName = null) => Set<string?>(key, value, sharedName);
        public static void Set(string key, bool value, string? sharedName = null) => Set<bool>(key, value, sharedName);
        public static void Set(string key, int value, string? sharedName = null) => Set<int>(key, value, sharedName);
        public static void Set(string key, long value, string? sharedName = null) => Set<long>(key, value, sharedName);
        public static void Set(string key, double value, string? sharedName = null) => Set<double>(key, value, sharedName);
        public static void Set(string key, DateTime value, string? sharedName = null) => Set<DateTime>(key, value, sharedName);
    }

    /// <summary>Secure storage kept in securestorage.json under FileSystem.AppDataDirectory (no encryption on this machine).</summary>
    public static class SecureStorage
    {
        private static readonly JsonStore _store = new("securestorage.json");
        public static Task<string?> GetAsync(string key) => Task.FromResult(_store.Get(key));
        /// <summary>
        /// A null value removes the key here, through JsonStore.Set; MAUI's SecureStorage throws
        /// ArgumentNullException for a null value.
        /// </summary>
        public static Task SetAsync(string key, string value) { _store.Set(key, value); return Task.CompletedTask; }
        public static bool Remove(string key) => _store.Remove(key);
        public static void RemoveAll() => _store.Clear();
    }

    public class FileBase
    {
        public FileBase(string fullPath) : this(fullPath, null) { }
        public FileBase(string fullPath, string? contentType) { FullPath = fullPath; ContentType = contentType ?? "application/octet-stream"; FileName = Path.GetFileName(fullPath); }
        public string FullPath { get; }
        public string ContentType { get; set; }
        public string FileName { get; set; }
        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public class ReadOnlyFile : FileBase
    {
        public ReadOnlyFile(string fullPath) : base(fullPath) { }
        public ReadOnlyFile(string fullPath, string? contentType) : base(fullPath, contentType) { }
    }

    public class FileResult : FileBase
    {
        public FileResult(string fullPath) : base(fullPath) { }
        public FileResult(string fullPath, string? contentType) : base(fullPath, contentType) { }
    }

    public class FilePickerFileType
    {
        private readonly IEnumerable<string> _types;
        /// <summary>
        /// The types of all platforms are merged into one list; MAUI keeps the dictionary and uses
        /// only the entry for the current platform.
        /// </summary>
        public FilePickerFileType(IDictionary<Microsoft.Maui.Devices.DevicePlatform, IEnumerable<string>> fileTypes) { _types = fileTypes.SelectMany(kv => kv.Value).ToList(); }
        private FilePickerFileType(params string[] types) { _types = types; }
        public static FilePickerFileType Images { get; } = new("image/png", "image/jpeg");
        public static FilePickerFileType Pdf { get; } = new("application/pdf");
        public IEnumerable<string> Value => _types;
    }

    public class PickOptions
    {
        public string? PickerTitle { get; set; }
        public FilePickerFileType? FileTypes { get; set; }
        public static PickOptions Default => new();
        public static PickOptions Images => new() { FileTypes = FilePickerFileType.Images };
    }

    /// <summary>No file chooser here: reports the request and returns no file unless the host set <see cref="NextResult"/>.</summary>
    public static class FilePicker
    {
        public static string? NextResult { get; set; }
        public static Task<FileResult?> PickAsync(PickOptions? options = null)
        {
            HostBridge.Report("filepicker", options?.PickerTitle ?? "");
            var r = NextResult; NextResult = null;
            return Task.FromResult(r == null ? null : new FileResult(r));
        }
    }
}

namespace Microsoft.Maui.Networking
{
    public enum NetworkAccess { Unknown = 0, None = 1, Local = 2, ConstrainedInternet = 3, Internet = 4 }
    public enum ConnectionProfile { Unknown, Bluetooth, Cellular, Ethernet, WiFi }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access, IEnumerable<ConnectionProfile> connectionProfiles) { NetworkAccess = access; ConnectionProfiles = connectionProfiles; }
        public NetworkAccess NetworkAccess { get; }
        public IEnumerable<ConnectionProfile> ConnectionProfiles { get; }
    }

    /// <summary>Internet by default; the host may change it with <see cref="SetNetworkAccess"/> (raises ConnectivityChanged).</summary>
    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess { get; private set; } = NetworkAccess.Internet;
        public static IEnumerable<ConnectionProfile> ConnectionProfiles => new[] { ConnectionProfile.Ethernet };
        public static event EventHandler<ConnectivityChangedEventArgs>? ConnectivityChanged;

        public static void SetNetworkAccess(NetworkAccess access)
        {
            if (NetworkAccess == access) return;
            NetworkAccess = access;
            ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(access, ConnectionProfiles));
        }
    }
}

namespace Microsoft.Maui.ApplicationModel
{
    using Microsoft.Maui.Storage;

    public enum AppTheme { Unspecified, Light, Dark }

    /// <summary>One thread plays the main thread: work runs inline.</summary>
    public static class MainThread
    {
        public static bool IsMainThread => true;
        public static void BeginInvokeOnMainThread(Action action) => action();
        public static Task InvokeOnMainThreadAsync(Action action) { action(); return Task.CompletedTask; }
        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func) => Task.FromResult(func());
        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask) => funcTask();
        public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask) => funcTask();
        /// <summary>
        /// Gives the current dispatcher here, where MAUI's method gives the main thread's
        /// SynchronizationContext.
        /// </summary>
        public static Task<Dispatching.IDispatcher> GetMainThreadSynchronizationContextAsync() => Task.FromResult(Dispatching.Dispatcher.Current);
    }

    public interface IAppInfo
    {
        string PackageName { get; }
        string Name { get; }
        string VersionString { get; }
        Version Version { get; }
        string BuildString { get; }
        AppTheme RequestedTheme { get; }
    }

    /// <summary>The app's identity, taken from the entry assembly.</summary>
    public static class AppInfo
    {
        private sealed class Info : IAppInfo
        {
            private static System.Reflection.Assembly? Entry => System.Reflection.Assembly.GetEntryAssembly();
            /// <summary>
            /// The package name, the app name and RequestedTheme (always Light) are fixed here;
            /// MAUI reads the first two from the app package and the theme from the system.
            /// </summary>
            public string PackageName => "com.talvodex.mobile";
            public string Name => "TalvoDex";
            public Version Version => Entry?.GetName().Version ?? new Version(1, 0, 0);
            /// <summary>
            /// Built from the entry assembly's version, with an unset Build (-1) shown as 0; for
            /// example, version 2.3 gives "2.3.0", and its unset Revision makes BuildString "1".
            /// MAUI reads these values from the app package.
            /// </summary>
            public string VersionString => $"{Version.Major}.{Version.Minor}.{Math.Max(Version.Build, 0)}";
            public string BuildString => Math.Max(Version.Revision, 1).ToString();
            public AppTheme RequestedTheme => AppTheme.Light;
        }
        public static IAppInfo Current { get; } = new Info();
        public static string PackageName => Current.PackageName;
        public static string Name => Current.Name;
        public static string VersionString => Current.VersionString;
        public static Version Version => Current.Version;
        public static string BuildString => Current.BuildString;
        public static AppTheme RequestedTheme => Current.RequestedTheme;
    }

    public enum BrowserLaunchMode { SystemPreferred = 0, External = 1 }
    public enum BrowserTitleMode { Default = 0, Show = 1, Hide = 2 }
    [Flags] public enum BrowserLaunchFlags { None = 0, LaunchAdjacent = 1, PresentAsPageSheet = 2, PresentAsFormSheet = 4 }

    public class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode { get; set; }
        public BrowserTitleMode TitleMode { get; set; }
        public Color? PreferredToolbarColor { get; set; }
        public Color? PreferredControlColor { get; set; }
        public BrowserLaunchFlags Flags { get; set; }
    }

    public interface IBrowser
    {
        Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options);
    }

    /// <summary>Opening a URL is reported to the host ("browser") and succeeds.</summary>
    public static class Browser
    {
        private sealed class Impl : IBrowser
        {
            public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options) { HostBridge.Report("browser", uri.ToString()); return Task.FromResult(true); }
        }
        public static IBrowser Default { get; } = new Impl();
        public static Task OpenAsync(string uri) => Default.OpenAsync(new Uri(uri), new BrowserLaunchOptions());
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode) => Default.OpenAsync(new Uri(uri), new BrowserLaunchOptions { LaunchMode = launchMode });
        public static Task<bool> OpenAsync(string uri, BrowserLaunchOptions options) => Default.OpenAsync(new Uri(uri), options);
        public static Task OpenAsync(Uri uri) => Default.OpenAsync(uri, new BrowserLaunchOptions());
        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchMode launchMode) => Default.OpenAsync(uri, new BrowserLaunchOptions { LaunchMode = launchMode });
        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options) => Default.OpenAsync(uri, options);
        public static Task<bool> OpenAsync(this IBrowser browser, string uri) => browser.OpenAsync(new Uri(uri), new BrowserLaunchOptions());
        public static Task<bool> OpenAsync(this IBrowser browser, string uri, BrowserLaunchOptions options) => browser.OpenAsync(new Uri(uri), options);
    }

    public class OpenFileRequest
    {
        public OpenFileRequest() { }
        public OpenFileRequest(string title, ReadOnlyFile file) { Title = title; File = file; }
        public OpenFileRequest(string title, FileBase file) { Title = title; File = new ReadOnlyFile(file.FullPath, file.ContentType); }
        public string? Title { get; set; }
        public ReadOnlyFile? File { get; set; }
    }

    /// <summary>Opening a URI or a file is reported to the host ("launcher") and succeeds.</summary>
    public static class Launcher
    {
        /// <summary>
        /// Always true here; MAUI answers whether some app on the device can open the URI.
        /// </summary>
        public static Task<bool> CanOpenAsync(string uri) => Task.FromResult(true);
        public static Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);
        public static Task<bool> OpenAsync(string uri) { HostBridge.Report("launcher", uri); return Task.FromResult(true); }
        public static Task<bool> OpenAsync(Uri uri) => OpenAsync(uri.ToString());
        public static Task<bool> OpenAsync(OpenFileRequest request) { HostBridge.Report("launcher", request.File?.FullPath ?? ""); return Task.FromResult(true); }
        public static Task<bool> TryOpenAsync(string uri) => OpenAsync(uri);
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException() { }
        public FeatureNotSupportedException(string? message) : base(message) { }
        public FeatureNotSupportedException(string? message, Exception? innerException) : base(message, innerException) { }
    }

    public class FeatureNotEnabledException : InvalidOperationException
    {
        public FeatureNotEnabledException() { }
        public FeatureNotEnabledException(string? message) : base(message) { }
        public FeatureNotEnabledException(string? message, Exception? innerException) : base(message, innerException) { }
    }

    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string? message) : base(message) { }
    }
}

namespace Microsoft.Maui.ApplicationModel.Communication
{
    /// <summary>Dialing is reported to the host ("phone").</summary>
    public static class PhoneDialer
    {
        /// <summary>
        /// Always true here; MAUI reports whether the device can place calls.
        /// </summary>
        public static bool IsSupported => true;
        /// <summary>
        /// A null number is reported as an empty string here; MAUI throws ArgumentNullException for
        /// a null or blank number.
        /// </summary>
        public static void Open(string? number) => HostBridge.Report("phone", number ?? "");
    }
}

namespace Microsoft.Maui.ApplicationModel.DataTransfer
{
    using Microsoft.Maui.Storage;

    public class ShareRequestBase { public string? Title { get; set; } }
    public class ShareTextRequest : ShareRequestBase
    {
        public ShareTextRequest() { }
        public ShareTextRequest(string text) { Text = text; }
        public ShareTextRequest(string text, string title) { Text = text; Title = title; }
        public string? Text { get; set; }
        public string? Subject { get; set; }
        public string? Uri { get; set; }
    }
    public class ShareFile : FileBase
    {
        public ShareFile(string fullPath) : base(fullPath) { }
        public ShareFile(string fullPath, string? contentType) : base(fullPath, contentType) { }
    }
    public class ShareFileRequest : ShareRequestBase
    {
        public ShareFileRequest() { }
        public ShareFileRequest(string title, ShareFile file) { Title = title; File = file; }
        public ShareFile? File { get; set; }
    }

    /// <summary>Sharing is reported to the host ("share").</summary>
    public static class Share
    {
        public static Task RequestAsync(string text) { HostBridge.Report("share", text); return Task.CompletedTask; }
        public static Task RequestAsync(string text, string title) { HostBridge.Report("share", $"{title}: {text}"); return Task.CompletedTask; }
        public static Task RequestAsync(ShareTextRequest request) { HostBridge.Report("share", request.Text ?? request.Uri ?? ""); return Task.CompletedTask; }
        public static Task RequestAsync(ShareFileRequest request) { HostBridge.Report("share", request.File?.FullPath ?? ""); return Task.CompletedTask; }
    }
}

namespace Microsoft.Maui.Devices
{
    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _name;
        private DevicePlatform(string name) { _name = name; }
        public static DevicePlatform Android { get; } = new("Android");
        public static DevicePlatform iOS { get; } = new("iOS");
        public static DevicePlatform MacCatalyst { get; } = new("MacCatalyst");
        public static DevicePlatform WinUI { get; } = new("WinUI");
        public static DevicePlatform Unknown { get; } = new("Unknown");
        public static DevicePlatform Create(string devicePlatform) => new(devicePlatform);
        public bool Equals(DevicePlatform other) => string.Equals(_name, other._name, StringComparison.Ordinal);
        public override bool Equals(object? obj) => obj is DevicePlatform p && Equals(p);
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
        public override string ToString() => _name ?? "";
        public static bool operator ==(DevicePlatform l, DevicePlatform r) => l.Equals(r);
        public static bool operator !=(DevicePlatform l, DevicePlatform r) => !l.Equals(r);
    }

    public enum DeviceType { Unknown, Physical, Virtual }

    public readonly struct DeviceIdiom
    {
        private readonly string _name;
        private DeviceIdiom(string name) { _name = name; }
        public static DeviceIdiom Phone { get; } = new("Phone");
        public static DeviceIdiom Tablet { get; } = new("Tablet");
        public override string ToString() => _name ?? "";
    }

    public interface IDeviceInfo
    {
        string Model { get; }
        string Manufacturer { get; }
        string Name { get; }
        string VersionString { get; }
        Version Version { get; }
        DevicePlatform Platform { get; }
        DeviceIdiom Idiom { get; }
        DeviceType DeviceType { get; }
    }

    /// <summary>This machine plays an Android phone, so the app takes its Android paths.</summary>
    public static class DeviceInfo
    {
        private sealed class Info : IDeviceInfo
        {
            public string Model => "TalvoDex Host";
            public string Manufacturer => "TalvoDex";
            public string Name => Environment.MachineName;
            public string VersionString => "14";
            public Version Version => new(14, 0);
            public DevicePlatform Platform => DevicePlatform.Android;
            public DeviceIdiom Idiom => DeviceIdiom.Phone;
            public DeviceType DeviceType => DeviceType.Virtual;
        }
        public static IDeviceInfo Current { get; } = new Info();
        public static string Model => Current.Model;
        public static string Manufacturer => Current.Manufacturer;
        public static string Name => Current.Name;
        public static string VersionString => Current.VersionString;
        public static Version Version => Current.Version;
        public static DevicePlatform Platform => Current.Platform;
        public static DeviceIdiom Idiom => Current.Idiom;
        public static DeviceType DeviceType => Current.DeviceType;
    }

    public enum DisplayOrientation { Unknown, Portrait, Landscape }
    public enum DisplayRotation { Unknown, Rotation0, Rotation90, Rotation180, Rotation270 }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density, DisplayOrientation orientation, DisplayRotation rotation)
        { Width = width; Height = height; Density = density; Orientation = orientation; Rotation = rotation; }
        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
        public DisplayOrientation Orientation { get; }
        public DisplayRotation Rotation { get; }
    }

    public static class DeviceDisplay
    {
        /// <summary>
        /// A fixed 1080 by 2400 portrait display at density 2.75, which is about 393 by 873
        /// device-independent units; MAUI reads the real screen. KeepScreenOn only stores the flag.
        /// </summary>
        public static DisplayInfo MainDisplayInfo => new(1080, 2400, 2.75, DisplayOrientation.Portrait, DisplayRotation.Rotation0);
        public static bool KeepScreenOn { get; set; }
    }

    /// <summary>Vibration is reported to the host ("vibrate").</summary>
    public static class Vibration
    {
        public static void Vibrate() => HostBridge.Report("vibrate", "500");
        public static void Vibrate(double duration) => HostBridge.Report("vibrate", duration.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public static void Vibrate(TimeSpan duration) => Vibrate(duration.TotalMilliseconds);
        /// <summary>
        /// Does nothing, because nothing vibrates here; in MAUI it stops a running vibration.
        /// </summary>
        public static void Cancel() { }
    }
}

namespace Microsoft.Maui.Devices.Sensors
{
    public class Location
    {
        public Location() { }
        public Location(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double? Accuracy { get; set; }
        public DateTimeOffset Timestamp { get; set; } = DateTimeOffset.UtcNow;
    }

    public enum GeolocationAccuracy { Default, Lowest, Low, Medium, High, Best }

    public class GeolocationRequest
    {
        public GeolocationRequest() { }
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout) { DesiredAccuracy = accuracy; Timeout = timeout; }
        public GeolocationAccuracy DesiredAccuracy { get; set; }
        public TimeSpan Timeout { get; set; }
    }

    /// <summary>No GPS here: the location is <see cref="Current"/>, which the host may set (null by default).</summary>
    public static class Geolocation
    {
        public static Location? Current { get; set; }
        public static Task<Location?> GetLastKnownLocationAsync() => Task.FromResult(Current);
        public static Task<Location?> GetLocationAsync() => Task.FromResult(Current);
        public static Task<Location?> GetLocationAsync(GeolocationRequest request) => Task.FromResult(Current);
        /// <summary>
        /// The request's accuracy and timeout and the cancellation token are all ignored: the
        /// location the host set is returned at once, or null if none is set.
        /// </summary>
        public static Task<Location?> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken) => Task.FromResult(Current);
    }

    /// <summary>No geocoder here: an address gives no locations.</summary>
    public static class Geocoding
    {
        public static Task<IEnumerable<Location>> GetLocationsAsync(string address) => Task.FromResult(Enumerable.Empty<Location>());
    }
}

namespace Microsoft.Maui.Media
{
    using Microsoft.Maui.Storage;

    public class MediaPickerOptions { public string? Title { get; set; } }

    public interface IMediaPicker
    {
        Task<FileResult?> PickPhotoAsync(MediaPickerOptions? options = null);
        Task<FileResult?> CapturePhotoAsync(MediaPickerOptions? options = null);
    }

    /// <summary>No camera or gallery: reports the request and returns the file the host set in <see cref="FilePicker.NextResult"/>, if any.</summary>
    public static class MediaPicker
    {
        private sealed class Impl : IMediaPicker
        {
            public Task<FileResult?> PickPhotoAsync(MediaPickerOptions? options = null) => FilePicker.PickAsync(new PickOptions { PickerTitle = options?.Title ?? "photo" });
            public Task<FileResult?> CapturePhotoAsync(MediaPickerOptions? options = null) => FilePicker.PickAsync(new PickOptions { PickerTitle = options?.Title ?? "camera" });
        }
        public static IMediaPicker Default { get; } = new Impl();
    }
}

namespace Microsoft.Maui.Accessibility
{
    public static class SemanticScreenReader
    {
        /// <summary>
        /// The text is reported to the host as "announce" rather than spoken by a screen reader.
        /// </summary>
        public static void Announce(string text) => HostBridge.Report("announce", text);
    }
}
