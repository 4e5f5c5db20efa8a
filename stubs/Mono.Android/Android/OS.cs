// Stand-in for Android.OS, Android.Database, Android.Util and Android.Service.QuickSettings (Mono.Android).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Stubs.Os;

namespace Android.OS
{
    public interface IParcelable : IJavaObject { }

    public interface IBinder : IJavaObject { }

    public class Binder : Java.Lang.Object, IBinder
    {
        public Binder() { }
        protected Binder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class BaseBundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> map = new Dictionary<string, object>();
        public BaseBundle() { }
        protected BaseBundle(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// A null key is stored as the empty string, so null and "" share one entry in this stub,
        /// unlike Android, whose bundle keeps them apart.
        /// </summary>
        T Read<T>(string key, T def) { lock (map) return map.TryGetValue(key ?? "", out var v) && v is T t ? t : def; }
        internal void Write(string key, object value) { lock (map) map[key ?? ""] = value; }

        public void PutString(string key, string value) => Write(key, value);
        public void PutBoolean(string key, bool value) => Write(key, value);
        public void PutInt(string key, int value) => Write(key, value);
        public void PutLong(string key, long value) => Write(key, value);
        public string GetString(string key) => Read<string>(key, null);
        public string GetString(string key, string defaultValue) => Read(key, defaultValue);
        public bool GetBoolean(string key) => Read(key, false);
        public bool GetBoolean(string key, bool defaultValue) => Read(key, defaultValue);
        public int GetInt(string key) => Read(key, 0);
        public int GetInt(string key, int defaultValue) => Read(key, defaultValue);
        public long GetLong(string key) => Read(key, 0L);
        public long GetLong(string key, long defaultValue) => Read(key, defaultValue);
        public bool ContainsKey(string key) { lock (map) return map.ContainsKey(key ?? ""); }
        public void Remove(string key) { lock (map) map.Remove(key ?? ""); }
        public int Size() { lock (map) return map.Count; }
        public bool IsEmpty => Size() == 0;
        public ICollection<string> KeySet() { lock (map) return map.Keys.ToList(); }
        internal object Raw(string key) { lock (map) return map.TryGetValue(key ?? "", out var v) ? v : null; }

        public override string ToString()
        {
            lock (map) return "Bundle[{" + string.Join(", ", map.Select(kv => kv.Key + "=" + Show(kv.Value))) + "}]";
        }
        static string Show(object v) => v is IEnumerable<string> l && !(v is string) ? "[" + string.Join(", ", l) + "]" : v is bool b ? (b ? "true" : "false") : v?.ToString() ?? "null";
    }

    [Register("android/os/Bundle", DoNotGenerateAcw = true)]
    public sealed class Bundle : BaseBundle, IParcelable
    {
        public Bundle() { }
        public Bundle(Bundle b) { if (b != null) lock (b.map) foreach (var kv in b.map) map[kv.Key] = kv.Value; }
        public void PutParcelable(string key, IParcelable value) => Write(key, value);
        public void PutSerializable(string key, Java.IO.ISerializable value) => Write(key, value);
        /// <summary>
        /// The list is copied, so later changes to the caller's list are not seen, while Android
        /// keeps the list it was given.
        /// </summary>
        public void PutStringArrayList(string key, IList<string> value) => Write(key, value?.ToList());
        public void PutAll(Bundle bundle) { if (bundle != null) foreach (var k in bundle.KeySet()) Write(k, bundle.Raw(k)); }
        public IParcelable GetParcelable(string key) => Raw(key) as IParcelable;
        public IList<string> GetStringArrayList(string key) => Raw(key) as IList<string>;
    }

    public sealed class Looper : Java.Lang.Object
    {
        static readonly Looper main = new Looper();
        Looper() { }
        public static Looper MainLooper => main;
        public static Looper MyLooper() => MainThread.IsCurrent ? main : null;
    }

    [Register("android/os/Handler", DoNotGenerateAcw = true)]
    public class Handler : Java.Lang.Object
    {
        public Handler() { }
        /// <summary>
        /// The looper argument is ignored and every post runs on the main thread. The no-argument
        /// constructor also never throws on a thread without a looper, as Android's does.
        /// </summary>
        public Handler(Looper looper) { }
        protected Handler(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Looper Looper => Looper.MainLooper;
        public bool Post(Action action) { MainThread.Post(action); return true; }
        public bool Post(Java.Lang.IRunnable r) => Post(r.Run);
        public bool PostDelayed(Action action, long delayMillis) { MainThread.PostDelayed(action, delayMillis); return true; }
        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis) => PostDelayed(r.Run, delayMillis);
        public void RemoveCallbacks(Java.Lang.IRunnable r) => MainThread.Remove(r);
    }

    public sealed class SystemClock : Java.Lang.Object
    {
        /// <summary>
        /// Both clocks count from the first use of SystemClock rather than from boot, and they
        /// never differ, while Android's ElapsedRealtime also counts deep sleep.
        /// </summary>
        static readonly System.Diagnostics.Stopwatch boot = System.Diagnostics.Stopwatch.StartNew();
        public static long ElapsedRealtime() => boot.ElapsedMilliseconds;
        public static long UptimeMillis() => boot.ElapsedMilliseconds;
    }

    public class Build : Java.Lang.Object
    {
        public static string Manufacturer => "Stubs";
        public static string Model => AndroidSystem.IsTablet ? "Tablet" : "Phone";
        public class VERSION : Java.Lang.Object
        {
            public static BuildVersionCodes SdkInt => (BuildVersionCodes)AndroidSystem.Sdk;
        }
    }

    public enum BuildVersionCodes
    {
        Base = 1, Base11 = 2, Cupcake = 3, Donut = 4, Eclair = 5, Eclair01 = 6, EclairMr1 = 7, Froyo = 8,
        Gingerbread = 9, GingerbreadMr1 = 10, Honeycomb = 11, HoneycombMr1 = 12, HoneycombMr2 = 13,
        IceCreamSandwich = 14, IceCreamSandwichMr1 = 15, JellyBean = 16, JellyBeanMr1 = 17, JellyBeanMr2 = 18,
        Kitkat = 19, KitkatWatch = 20, Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26,
        OMr1 = 27, P = 28, Q = 29, R = 30, S = 31, SV2 = 32, Tiramisu = 33, UpsideDownCake = 34,
    }
}

namespace Android.Database
{
    [Register("android/database/ContentObserver", DoNotGenerateAcw = true)]
    public class ContentObserver : Java.Lang.Object
    {
        public ContentObserver(Android.OS.Handler handler) { }
        protected ContentObserver(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual void OnChange(bool selfChange) { }
    }
}

namespace Android.Util
{
    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; }
        public int DensityDpi { get; set; }
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
    }

    public sealed class Log : Java.Lang.Object
    {
        public static int Debug(string tag, string msg) => W("D", tag, msg);
        public static int Info(string tag, string msg) => W("I", tag, msg);
        public static int Warn(string tag, string msg) => W("W", tag, msg);
        public static int Error(string tag, string msg) => W("E", tag, msg);
        public static int Verbose(string tag, string msg) => W("V", tag, msg);
        /// <summary>
        /// The level letter is dropped, so no priority reaches Logcat. The length of the message is
        /// returned rather than Android's count of bytes written.
        /// </summary>
        static int W(string level, string tag, string msg) { Logcat.Write(tag, msg); return (msg ?? "").Length; }
    }
}

namespace Android.Service.QuickSettings
{
    public class Tile : Java.Lang.Object { }
}
