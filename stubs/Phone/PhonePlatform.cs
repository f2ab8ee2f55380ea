// Stands in for the phone: the platform services Xamarin.Forms gets from a phone's
// Forms.Init() (UI thread, timers, screen size, named sizes, system resources).
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Calvavik.Tiltak.StandIn
{
    internal sealed class PhonePlatformServices : IPlatformServices
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly PhoneLoop _loop;
        private readonly Action<string> _log;
        private readonly Action _quit;

        public PhonePlatformServices(PhoneLoop loop, Action<string> log, Action quit)
        {
            _loop = loop;
            _log = log;
            _quit = quit;
        }

        public bool IsInvokeRequired => !_loop.IsLoopThread;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Always Light here, whatever the system setting; on Android this reports Dark when night
        /// mode is on.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => _loop.Post(action);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => _loop.Post(() =>
            {
                if (callback()) timer.Change(interval, Timeout.InfiniteTimeSpan);
                else timer.Dispose();
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        public Ticker CreateTicker() => new PhoneTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
            {
                var bytes = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                var sb = new StringBuilder();
                foreach (var b in bytes) sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 16;
                case NamedSize.Large: return 20;
                case NamedSize.Body: return 16;
                case NamedSize.Header: return 24;
                case NamedSize.Title: return 22;
                case NamedSize.Subtitle: return 18;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// Every view measures 0 by 0 here, whatever the constraints; on a device the renderer
        /// measures the native view.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(0, 0));

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await Http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
        }

        public IIsolatedStorageFile GetUserStoreForApplication() =>
            new FolderStore(Path.Combine(Path.GetTempPath(), "calvavik-phone-store"));

        /// <summary>
        /// Opens nothing: it only puts the URI on the screen log, where Android would start an
        /// activity for it.
        /// </summary>
        public void OpenUriAction(Uri uri) => _log("(phone opens " + uri + ")");

        public void QuitApplication() => _quit();
    }

    /// <summary>A ticker the system keeps disabled, so animations jump to their end.</summary>
    internal sealed class PhoneTicker : Ticker
    {
        protected override void EnableTimer() { }
        protected override void DisableTimer() { }
        public override bool SystemEnabled => false;
    }

    /// <summary>A 360x640 phone screen.</summary>
    internal sealed class PhoneDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(360, 640);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 1;
    }

    /// <summary>The phone's system resources: none.</summary>
    public sealed class PhoneSystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// Empty here, so Device.Styles entries that an Android device supplies resolve to nothing.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>The app's private storage: a folder.</summary>
    internal sealed class FolderStore : IIsolatedStorageFile
    {
        private readonly string _root;
        public FolderStore(string root) { _root = root; Directory.CreateDirectory(root); }
        private string P(string path) => Path.Combine(_root, path);
        public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(P(path)); return Task.CompletedTask; }
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(P(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(P(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(P(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) =>
            Task.FromResult<Stream>(new FileStream(P(path), mode, access));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
            Task.FromResult<Stream>(new FileStream(P(path), mode, access, share));
    }
}
