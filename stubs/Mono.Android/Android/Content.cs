// Stand-in for Android.Content, Android.Content.PM and Android.Content.Res (Mono.Android).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Stubs.Os;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        SingleTop = 0x20000000, NewTask = 0x10000000, ClearTop = 0x04000000,
    }

    [Flags]
    public enum Bind { AutoCreate = 1 }

    public interface IServiceConnection : IJavaObject
    {
        void OnServiceConnected(ComponentName name, IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    public class ComponentName : Java.Lang.Object
    {
        /// <summary>
        /// Null package or class names are stored as given in this stub. Android's ComponentName
        /// throws a NullPointerException for either one, and the Context overload below can pass a
        /// null package when its context is null.
        /// </summary>
        public ComponentName(string pkg, string cls) { PackageName = pkg; ClassName = cls; }
        public ComponentName(Context pkg, Type cls) : this(pkg?.PackageName, AndroidSystem.ClassName(cls)) { Type = cls; }
        public string PackageName { get; }
        public string ClassName { get; }
        internal Type Type { get; set; }
        public string FlattenToString() => PackageName + "/" + ClassName;
        public override string ToString() => "ComponentInfo{" + FlattenToString() + "}";
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMediaButton = "android.intent.action.MEDIA_BUTTON";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraKeyEvent = "android.intent.extra.KEY_EVENT";

        readonly List<string> categories = new List<string>();
        Bundle extras;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { Component = new ComponentName(packageContext, type); }
        public Intent(Intent o)
        {
            if (o == null) return;
            Action = o.Action; Data = o.Data; Component = o.Component; Flags = o.Flags;
            categories.AddRange(o.categories); if (o.extras != null) extras = new Bundle(o.extras);
        }
        protected Intent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual string Action { get; set; }
        public virtual Android.Net.Uri Data { get; set; }
        public virtual ComponentName Component { get; set; }
        public virtual ActivityFlags Flags { get; set; }
        public virtual ICollection<string> Categories => categories.Count == 0 ? null : categories.ToList();
        public virtual Bundle Extras => extras == null ? null : new Bundle(extras);

        Bundle X => extras ??= new Bundle();
        public virtual Intent SetAction(string action) { Action = action; return this; }
        public virtual Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public virtual Intent SetComponent(ComponentName component) { Component = component; return this; }
        public virtual Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public virtual Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public virtual Intent AddCategory(string category) { if (!categories.Contains(category)) categories.Add(category); return this; }
        public virtual bool HasCategory(string category) => categories.Contains(category);
        public virtual Intent PutExtra(string name, string value) { X.PutString(name, value); return this; }
        public virtual Intent PutExtra(string name, int value) { X.PutInt(name, value); return this; }
        public virtual Intent PutExtra(string name, bool value) { X.PutBoolean(name, value); return this; }
        public virtual Intent PutExtra(string name, Java.IO.ISerializable value) { X.PutSerializable(name, value); return this; }
        public virtual Intent PutExtra(string name, IParcelable value) { X.PutParcelable(name, value); return this; }
        public virtual Intent PutExtras(Bundle extras) { X.PutAll(extras); return this; }
        public virtual Intent PutStringArrayListExtra(string name, IList<string> value) { X.PutStringArrayList(name, value); return this; }
        public virtual bool HasExtra(string name) => extras?.ContainsKey(name) == true;
        public virtual string GetStringExtra(string name) => extras?.GetString(name);
        public virtual int GetIntExtra(string name, int defaultValue) => extras == null ? defaultValue : extras.GetInt(name, defaultValue);
        public virtual bool GetBooleanExtra(string name, bool defaultValue) => extras == null ? defaultValue : extras.GetBoolean(name, defaultValue);
        public virtual IParcelable GetParcelableExtra(string name) => extras?.GetParcelable(name);
        public virtual IList<string> GetStringArrayListExtra(string name) => extras?.GetStringArrayList(name);

        public override string ToString()
        {
            var parts = new List<string>();
            if (Action != null) parts.Add("act=" + Action);
            if (categories.Count > 0) parts.Add("cat=[" + string.Join(",", categories) + "]");
            if (Data != null) parts.Add("dat=" + Data);
            if (Flags != 0) parts.Add("flg=0x" + ((int)Flags).ToString("x"));
            if (Component != null) parts.Add("cmp=" + Component.FlattenToString());
            if (extras != null) parts.Add("(has extras) " + extras);
            return "Intent { " + string.Join(" ", parts) + " }";
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string>();
        public IntentFilter() { }
        public IntentFilter(string action) { AddAction(action); }
        /// <summary>
        /// Duplicate actions are added again in this stub, while Android's IntentFilter.addAction
        /// skips an action it already holds. HasAction gives the same answer either way.
        /// </summary>
        public void AddAction(string action) => actions.Add(action);
        public bool HasAction(string action) => actions.Contains(action);
        public int Priority { get; set; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public BroadcastReceiver() { }
        protected BroadcastReceiver(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [Register("android/content/Context", DoNotGenerateAcw = true)]
    public abstract class Context : Java.Lang.Object
    {
        public const string AudioService = "audio";
        public const string NotificationService = "notification";
        public const string WifiService = "wifi";
        public const string LayoutInflaterService = "layout_inflater";

        internal string themeName;

        protected Context() { }
        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Context ApplicationContext => (Context)AndroidSystem.Application ?? this;
        public virtual string PackageName => AndroidSystem.PackageName;
        public virtual Android.Content.PM.PackageManager PackageManager => Android.Content.PM.PackageManager.Instance;
        public virtual Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;

        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => Resources.GetDrawable(id);
        public string GetString(int resId) => Resources.GetString(resId);
        /// <summary>
        /// In this stub the theme is only looked up by name, kept in themeName and logged, and no
        /// styles are applied. Android applies the theme to the context.
        /// </summary>
        public virtual void SetTheme(int resid) { themeName = AndroidSystem.ResourceName(resid); Logcat.Write("ActivityManager", GetType().Name + " theme -> " + themeName); }
        public virtual Java.Lang.Object GetSystemService(string name) => AndroidSystem.GetSystemService(this, name);

        public virtual void StartActivity(Intent intent) => AndroidSystem.StartActivityFrom(this, intent, -1);
        public virtual ComponentName StartService(Intent service) => ServiceHost.Start(this, service, false);
        public virtual ComponentName StartForegroundService(Intent service) => ServiceHost.Start(this, service, true);
        public virtual bool StopService(Intent service) => ServiceHost.Stop(service);
        public virtual bool BindService(Intent service, IServiceConnection conn, Bind flags) => ServiceHost.Bind(this, service, conn, flags);
        public virtual void UnbindService(IServiceConnection conn) => ServiceHost.Unbind(conn);
        public virtual void SendBroadcast(Intent intent) => AndroidSystem.Broadcast(intent);
        /// <summary>
        /// This stub always returns null. Android returns the current sticky broadcast that matches
        /// the filter, when there is one.
        /// </summary>
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { AndroidSystem.Register(this, receiver, filter); return null; }
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => AndroidSystem.Unregister(receiver);
    }

    public class ContextWrapper : Context
    {
        Context baseContext;
        public ContextWrapper(Context @base) { baseContext = @base; }
        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual Context BaseContext => baseContext;
        protected virtual void AttachBaseContext(Context @base) { baseContext = @base; }
        internal void Attach(Context @base) => AttachBaseContext(@base);
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Locale = 4, KeyboardHidden = 32, Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048,
    }

    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    public enum Permission { Denied = -1, Granted = 0 }

    public enum ScreenOrientation
    {
        Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5,
        SensorLandscape = 6, SensorPortrait = 7, ReverseLandscape = 8, ReversePortrait = 9, FullSensor = 10,
        UserLandscape = 11, UserPortrait = 12, FullUser = 13, Locked = 14,
    }

    public abstract class PackageManager : Java.Lang.Object
    {
        public const string FeatureMicrophone = "android.hardware.microphone";
        internal static readonly PackageManager Instance = new SystemPackageManager();
        public abstract Intent GetLaunchIntentForPackage(string packageName);
        public abstract bool HasSystemFeature(string name);

        sealed class SystemPackageManager : PackageManager
        {
            public override Intent GetLaunchIntentForPackage(string packageName)
            {
                var main = AndroidSystem.LauncherActivity;
                if (main == null || packageName != AndroidSystem.PackageName) return null;
                var i = new Intent(Intent.ActionMain) { Component = new ComponentName(packageName, AndroidSystem.ClassName(main)) { Type = main } };
                i.AddCategory(Intent.CategoryLauncher);
                return i;
            }
            /// <summary>
            /// Only the microphone feature is reported as present, and every other name gives
            /// false. Android reports the features that the device declares.
            /// </summary>
            public override bool HasSystemFeature(string name) => name == FeatureMicrophone;
        }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources System = new Resources();
        public virtual Android.Util.DisplayMetrics DisplayMetrics => AndroidSystem.Metrics();
        public virtual Configuration Configuration => new Configuration();
        public virtual string GetString(int id) => AndroidSystem.GetString(id) ?? throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
        public virtual Android.Graphics.Drawables.Drawable GetDrawable(int id) => AndroidSystem.ResourceFile(id) != null ? new Android.Views.ResourceDrawable(id) : throw new NotFoundException("Resource ID #0x" + id.ToString("x"));

        public class NotFoundException : Java.Lang.Exception { public NotFoundException(string message) : base(message) { } }
    }

    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

    public class Configuration : Java.Lang.Object
    {
        public Configuration()
        {
            var m = AndroidSystem.Metrics();
            // Android's no-argument Configuration is left undefined, with zero sizes and
            // Orientation.Undefined, but this stub fills it from the display metrics instead. For
            // example, 1080x1920 pixels at density 2.625 truncate to 411x731 dp and give Portrait,
            // which is also chosen when width equals height.
            ScreenWidthDp = (int)(m.WidthPixels / m.Density); ScreenHeightDp = (int)(m.HeightPixels / m.Density);
            Orientation = m.WidthPixels > m.HeightPixels ? Orientation.Landscape : Orientation.Portrait;
        }
        public Orientation Orientation { get; set; }
        public int ScreenWidthDp { get; set; }
        public int ScreenHeightDp { get; set; }
    }
}
