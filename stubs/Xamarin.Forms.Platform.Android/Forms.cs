// Stand-in for Xamarin.Forms.Forms and ExportRendererAttribute (Xamarin.Forms.Platform.Android.dll): Init wires Core to the phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Stubs.Os;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    public static class Forms
    {
        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new Stubs.Forms.PlatformServices();
            Device.Info = new Stubs.Forms.AndroidDeviceInfo();
            Device.SetIdiom(AndroidSystem.IsTablet ? TargetIdiom.Tablet : TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, Stubs.Forms.ResourcesProvider>();
            // Only renderer exports are registered here, while the real Init also registers
            // exported cells, image source handlers and fonts. Such exports in this program are
            // therefore not found.
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            Logcat.Write("Xamarin.Forms", "Forms.Init: " + Device.Idiom + ", " + Device.Info.ScaledScreenSize);
        }
    }
}

namespace Stubs.Forms
{
    sealed class PlatformServices : IPlatformServices
    {
        static readonly HttpClient Http = new HttpClient();
        static readonly MemoryStore Store = new MemoryStore();

        public bool IsInvokeRequired => !MainThread.IsCurrent;
        /// <summary>
        /// Always Light here, whatever the phone's night mode is. The real service reads the theme
        /// from the Android configuration.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;
        public void BeginInvokeOnMainThread(Action action) => MainThread.Post(action);
        public Ticker CreateTicker() => new MainThreadTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input) => string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        public Color GetNamedColor(string name) => Color.Default;
        public IIsolatedStorageFile GetUserStoreForApplication() => Store;
        /// <summary>
        /// Always a zero size here. The real service measures the element's native renderer within
        /// the given width and height constraints.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);
        public void QuitApplication() => Logcat.Write("Xamarin.Forms", "Platform doesn't implement QuitApp");

        // Only the Device's own server (loopback) is reachable here.
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => uri.IsLoopback
            ? Http.GetStreamAsync(uri, cancellationToken)
            : Task.FromException<Stream>(new HttpRequestException("No network: " + uri));

        public void OpenUriAction(Uri uri)
            => Xamarin.Forms.Forms.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri.ToString())));

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            long ms = (long)interval.TotalMilliseconds;
            void Tick() { if (callback()) MainThread.PostDelayed(Tick, ms); }
            MainThread.PostDelayed(Tick, ms);
        }

        // Android's TextAppearance sizes (sp) as Forms reads them.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
        {
            NamedSize.Micro => 10, NamedSize.Small => 14, NamedSize.Medium => 18, NamedSize.Large => 22,
            NamedSize.Body => 16, NamedSize.Caption => 12, NamedSize.Header => 96, NamedSize.Title => 24, NamedSize.Subtitle => 16,
            _ => typeof(InputView).IsAssignableFrom(targetElementType) ? 18 : 14,
        };
    }

    // The app's isolated storage (UriImageSource's image cache), kept in memory.
    sealed class MemoryStore : IIsolatedStorageFile
    {
        readonly HashSet<string> dirs = new HashSet<string>();
        readonly Dictionary<string, (byte[] Data, DateTimeOffset Time)> files = new Dictionary<string, (byte[], DateTimeOffset)>();

        public Task CreateDirectoryAsync(string path) { lock (files) dirs.Add(path); return Task.CompletedTask; }
        public Task<bool> GetDirectoryExistsAsync(string path) { lock (files) return Task.FromResult(dirs.Contains(path)); }
        public Task<bool> GetFileExistsAsync(string path) { lock (files) return Task.FromResult(files.ContainsKey(path)); }
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) { lock (files) return Task.FromResult(files.TryGetValue(path, out var f) ? f.Time : default); }
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => OpenFileAsync(path, mode, access);

        /// <summary>
        /// The mode is ignored here. Any access other than Read gets an empty stream, and its bytes
        /// replace the whole file when it is disposed. A real file opened to append or to update in
        /// place behaves differently.
        /// </summary>
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
        {
            lock (files)
            {
                if (access == FileAccess.Read)
                    return files.TryGetValue(path, out var f) ? Task.FromResult<Stream>(new MemoryStream(f.Data, false)) : Task.FromException<Stream>(new FileNotFoundException(path));
                return Task.FromResult<Stream>(new Written(bytes => { lock (files) files[path] = (bytes, DateTimeOffset.Now); }));
            }
        }

        sealed class Written : MemoryStream
        {
            readonly Action<byte[]> done;
            public Written(Action<byte[]> done) { this.done = done; }
            protected override void Dispose(bool disposing) { if (disposing && CanRead) done(ToArray()); base.Dispose(disposing); }
        }
    }

    // Animation frames (about 60 a second) on the main thread while Forms has animations running.
    sealed class MainThreadTicker : Ticker
    {
        int run;
        protected override void EnableTimer()
        {
            int mine = ++run;
            void Frame() { if (run != mine) return; SendSignals(-1); MainThread.PostDelayed(Frame, 16); }
            MainThread.PostDelayed(Frame, 16);
        }
        protected override void DisableTimer() => run++;
    }

    sealed class AndroidDeviceInfo : DeviceInfo
    {
        static Android.Util.DisplayMetrics Metrics => Xamarin.Forms.Forms.Context.Resources.DisplayMetrics;
        public override Size PixelScreenSize { get { var m = Metrics; return new Size(m.WidthPixels, m.HeightPixels); } }
        public override Size ScaledScreenSize { get { var m = Metrics; return new Size(m.WidthPixels / m.Density, m.HeightPixels / m.Density); } }
        public override double ScalingFactor => Metrics.Density;
    }

    // Application's constructor reads the system styles (Device.Styles keys) from here.
    sealed class ResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            var d = new ResourceDictionary();
            foreach (var (key, size) in new[] { (Device.Styles.TitleStyleKey, 22.0), (Device.Styles.SubtitleStyleKey, 18.0),
                (Device.Styles.BodyStyleKey, 14.0), (Device.Styles.CaptionStyleKey, 14.0), (Device.Styles.ListItemTextStyleKey, 18.0),
                (Device.Styles.ListItemDetailTextStyleKey, 14.0) })
                d[key] = new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
            return d;
        }
    }
}
