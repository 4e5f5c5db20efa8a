// Stand-in for Android.App and the framework R class Android.Resource (Mono.Android).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Stubs.Os;

namespace Android
{
    public sealed class Resource
    {
        public sealed class Drawable
        {
            public const int IcMediaFf = 17301537;
            public const int IcMediaPause = 17301539;
            public const int IcMediaPlay = 17301540;
            public const int IcMediaRew = 17301542;
        }
    }
}

namespace Android.App
{
    public class Activity : ContextThemeWrapper
    {
        Window window;
        internal View content;
        internal bool created, resumed, finished;

        public Activity() { }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual Intent Intent { get; set; }
        public virtual LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public virtual Window Window => window ??= new PhoneWindow(this);
        public Application Application => AndroidSystem.Application;
        public virtual bool IsFinishing => finished;

        ScreenOrientation orientation = ScreenOrientation.Unspecified;
        public virtual ScreenOrientation RequestedOrientation
        {
            get => orientation;
            set { orientation = value; Logcat.Write("ActivityManager", GetType().Name + " requested orientation " + value); AndroidSystem.OrientationRequested(this); }
        }

        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));
        public virtual void SetContentView(View view) => SetContentView(view, null);
        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params)
        {
            var decor = (ViewGroup)Window.DecorView;
            decor.RemoveAllViews();
            if (view != null) { if (@params != null) view.LayoutParameters = @params; decor.AddView(view); }
            content = view;
        }
        public virtual View FindViewById(int id) => Window.DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        public void RunOnUiThread(Action action) { if (MainThread.IsCurrent) action(); else MainThread.Post(action); }
        public void RunOnUiThread(Java.Lang.IRunnable action) => RunOnUiThread(action.Run);

        public virtual void StartActivityForResult(Intent intent, int requestCode) => AndroidSystem.StartActivityFrom(this, intent, requestCode);
        public virtual void Finish() => AndroidSystem.Finish(this);
        public virtual void Recreate() => AndroidSystem.Recreate(this);

        protected virtual void OnCreate(Bundle savedInstanceState) { created = true; AndroidSystem.Lifecycle(c => c.OnActivityCreated(this, savedInstanceState)); }
        protected virtual void OnStart() => AndroidSystem.Lifecycle(c => c.OnActivityStarted(this));
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { resumed = true; AndroidSystem.Lifecycle(c => c.OnActivityResumed(this)); }
        protected virtual void OnPause() { resumed = false; AndroidSystem.Lifecycle(c => c.OnActivityPaused(this)); }
        protected virtual void OnStop() => AndroidSystem.Lifecycle(c => c.OnActivityStopped(this));
        protected virtual void OnDestroy() { created = false; AndroidSystem.Lifecycle(c => c.OnActivityDestroyed(this)); }
        protected virtual void OnSaveInstanceState(Bundle outState) => AndroidSystem.Lifecycle(c => c.OnActivitySaveInstanceState(this, outState));
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        /// <summary>
        /// Unlike Android, which throws SuperNotCalledException when an override skips the base
        /// OnCreate, OnResume, OnPause or similar call, this stub has no such check: an override
        /// that skips the base call only leaves the created or resumed flag unchanged and skips the
        /// lifecycle callbacks.
        /// </summary>
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void OnBackPressed() => Finish();

        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back) { e.StartTracking(); return true; }
            return false;
        }
        public virtual bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.Back && e.IsTracking && !e.IsCanceled) { OnBackPressed(); return true; }
            return false;
        }

        internal void Call(string step, Intent intent = null, Bundle state = null)
        {
            switch (step)
            {
                case "create": OnCreate(state); break;
                case "start": OnStart(); break;
                case "restart": OnRestart(); break;
                case "resume": OnResume(); break;
                case "pause": OnPause(); break;
                case "stop": OnStop(); break;
                case "destroy": OnDestroy(); break;
                case "save": OnSaveInstanceState(state); break;
                case "new": Intent = intent; OnNewIntent(intent); break;
            }
        }
        internal void DeliverResult(int requestCode, Result result, Intent data) => OnActivityResult(requestCode, result, data);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public ConfigChanges ConfigurationChanges { get; set; }
        public string Icon { get; set; }
        public string Label { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool Debuggable { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public bool AutoVerify { get; set; }
        public string[] Categories { get; set; }
        public string DataHost { get; set; }
        public string DataPathPrefix { get; set; }
        public string[] DataPathPrefixes { get; set; }
        public string DataScheme { get; set; }
        public int Priority { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    public class Application : ContextWrapper
    {
        static Application current;
        internal readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();

        public Application() : base(null) { current = this; }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { current = this; }

        public static Android.Content.Context Context => current;
        public override Android.Content.Context ApplicationContext => this;

        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public virtual void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) { lock (callbacks) callbacks.Add(callback); }

        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    public class DownloadManager : Java.Lang.Object { }

    [Flags]
    public enum StartCommandFlags { Redelivery = 1, Retry = 2 }

    public enum StartCommandResult { StickyCompatibility = 0, Sticky = 1, NotSticky = 2, RedeliverIntent = 3 }

    public abstract class Service : ContextWrapper
    {
        public Service() : base(null) { }
        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Application Application => AndroidSystem.Application;

        public abstract IBinder OnBind(Intent intent);
        public virtual void OnCreate() { }
        public virtual void OnDestroy() { }
        public virtual bool OnUnbind(Intent intent) => false;
        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

        public void StartForeground(int id, Notification notification) => ServiceHost.Foreground(this, id, notification);
        public void StopForeground(bool removeNotification) => ServiceHost.StopForeground(this, removeNotification);
        public void StopSelf() => ServiceHost.StopSelf(this, -1);
        public void StopSelf(int startId) => ServiceHost.StopSelf(this, startId);
    }

    public abstract class IntentService : Service
    {
        readonly object gate = new object();
        readonly Queue<(Intent intent, int id)> work = new Queue<(Intent, int)>();
        Thread worker;
        readonly string name;

        public IntentService() { }
        public IntentService(string name) { this.name = name; }
        protected IntentService(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected abstract void OnHandleIntent(Intent intent);
        public override IBinder OnBind(Intent intent) => null;

        public override StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            lock (gate)
            {
                work.Enqueue((intent, startId));
                if (worker == null) { worker = new Thread(Work) { IsBackground = true, Name = "IntentService[" + (name ?? GetType().Name) + "]" }; worker.Start(); }
            }
            return StartCommandResult.NotSticky;
        }

        /// <summary>
        /// Unlike Android's IntentService, which keeps one HandlerThread until OnDestroy, this
        /// worker thread ends once the queue is empty, and the next OnStartCommand starts a new
        /// thread. Each StopSelf(startId) is posted to the main thread instead of being called on
        /// the worker thread.
        /// </summary>
        void Work()
        {
            while (true)
            {
                (Intent intent, int id) item;
                lock (gate) { if (work.Count == 0) { worker = null; return; } item = work.Dequeue(); }
                // An exception from OnHandleIntent is only logged here and the loop moves on to
                // the next intent. On Android, an uncaught exception on the worker thread crashes
                // the process.
                try { OnHandleIntent(item.intent); }
                catch (Exception e) { Logcat.Write("AndroidRuntime", "FATAL EXCEPTION: " + Thread.CurrentThread.Name + ": " + e); }
                var id = item.id;
                MainThread.Post(() => StopSelf(id));
            }
        }
    }

    public enum Result { Canceled = 0, FirstUser = 1, Ok = -1 }

    public enum NotificationImportance { Unspecified = -1000, None = 0, Min = 1, Low = 2, Default = 3, High = 4, Max = 5 }

    public enum NotificationVisibility { Secret = -1, Private = 0, Public = 1 }

    [Flags]
    public enum NotificationFlags { ShowLights = 1, OngoingEvent = 2, Insistent = 4, OnlyAlertOnce = 8, AutoCancel = 16, NoClear = 32, ForegroundService = 64 }

    [Flags]
    public enum PendingIntentFlags { OneShot = 1073741824, CancelCurrent = 268435456, UpdateCurrent = 134217728, Immutable = 67108864 }

    public sealed class PendingIntent : Java.Lang.Object, IParcelable
    {
        readonly Context context;
        readonly string kind;
        /// <summary>
        /// The flags are stored but never enforced. Each Get call returns a new object, so
        /// CancelCurrent and UpdateCurrent neither match nor replace an earlier PendingIntent with
        /// the same request code. OneShot does not stop Send from firing more than once, which
        /// Android would refuse.
        /// </summary>
        PendingIntent(Context context, string kind, int requestCode, Intent intent, PendingIntentFlags flags)
        { this.context = context; this.kind = kind; RequestCode = requestCode; Intent = new Intent(intent); Flags = flags; }

        internal int RequestCode { get; }
        internal Intent Intent { get; }
        internal PendingIntentFlags Flags { get; }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, [GeneratedEnum] PendingIntentFlags flags) => new PendingIntent(context, "activity", requestCode, intent, flags);
        public static PendingIntent GetService(Context context, int requestCode, Intent intent, [GeneratedEnum] PendingIntentFlags flags) => new PendingIntent(context, "service", requestCode, intent, flags);
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, [GeneratedEnum] PendingIntentFlags flags) => new PendingIntent(context, "broadcast", requestCode, intent, flags);

        public void Send()
        {
            Logcat.Write("PendingIntent", "send " + kind + " " + Intent);
            var c = AndroidSystem.Application ?? context;
            var i = new Intent(Intent);
            switch (kind)
            {
                case "activity": AndroidSystem.StartActivityFrom(c, i, -1); break;
                case "service": ServiceHost.Start(c, i, false); break;
                default: AndroidSystem.Broadcast(i); break;
            }
        }
        public override string ToString() => "PendingIntent{" + kind + ": " + Intent + "}";
    }

    public class Notification : Java.Lang.Object, IParcelable
    {
        public const string ExtraTitle = "android.title";
        public const string ExtraText = "android.text";
        public const string ExtraMediaSession = "android.mediaSession";
        public const string ExtraTemplate = "android.template";

        public Notification() { }
        protected Notification(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Bundle Extras { get; set; } = new Bundle();
        public IList<Action> Actions { get; set; }
        public PendingIntent ContentIntent { get; set; }
        public int Icon { get; set; }
        public Android.Graphics.Bitmap LargeIcon { get; set; }
        public int Color { get; set; }
        public long When { get; set; }
        public NotificationFlags Flags { get; set; }
        public NotificationVisibility Visibility { get; set; }
        public string ChannelId { get; set; }

        public override string ToString()
        {
            var acts = Actions == null ? "" : " actions=[" + string.Join(", ", Actions.Select(a => a.Title)) + "]";
            return "Notification(channel=" + ChannelId + " title=" + Extras?.GetString(ExtraTitle) + " text=" + Extras?.GetString(ExtraText) + acts + ")";
        }

        public class Action : Java.Lang.Object, IParcelable
        {
            public Action(int icon, string title, PendingIntent intent) { Icon = icon; Title = title; ActionIntent = intent; }
            protected Action(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public int Icon { get; set; }
            public string Title { get; set; }
            public PendingIntent ActionIntent { get; set; }
            public Bundle Extras { get; } = new Bundle();

            public sealed class Builder : Java.Lang.Object
            {
                readonly Action action;
                public Builder(int icon, string title, PendingIntent intent) { action = new Action(icon, title, intent); }
                public Action Build() => action;
            }
        }

        public abstract class Style : Java.Lang.Object
        {
            protected Style() { }
            protected Style(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            internal virtual void Apply(Notification n) { }
        }

        public class MediaStyle : Style
        {
            Android.Media.Session.MediaSession.Token token;
            int[] compact;
            public MediaStyle() { }
            public virtual MediaStyle SetMediaSession(Android.Media.Session.MediaSession.Token token) { this.token = token; return this; }
            public virtual MediaStyle SetShowActionsInCompactView(params int[] actions) { compact = actions; return this; }
            internal override void Apply(Notification n)
            {
                n.Extras.PutString(ExtraTemplate, "android.app.Notification$MediaStyle");
                if (token != null) n.Extras.PutParcelable(ExtraMediaSession, token);
                // Android stores the compact action indexes as an int array under this key. This
                // stub stores them as a comma-joined string, so code reading the key back as an
                // int array finds a different type.
                if (compact != null) n.Extras.PutString("android.compactActions", string.Join(",", compact));
            }
        }

        public class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();
            readonly List<Action> actions = new List<Action>();
            Style style;
            public Builder(Context context) { }
            public Builder(Context context, string channelId) { n.ChannelId = channelId; }
            public virtual Builder AddAction(Action action) { actions.Add(action); return this; }
            public virtual Builder SetContentTitle(string title) { n.Extras.PutString(ExtraTitle, title); return this; }
            public virtual Builder SetContentText(string text) { n.Extras.PutString(ExtraText, text); return this; }
            public virtual Builder SetContentIntent(PendingIntent intent) { n.ContentIntent = intent; return this; }
            public virtual Builder SetSmallIcon(int icon) { n.Icon = icon; return this; }
            public virtual Builder SetLargeIcon(Android.Graphics.Bitmap b) { n.LargeIcon = b; return this; }
            public virtual Builder SetColor(int argb) { n.Color = argb; return this; }
            public virtual Builder SetColorized(bool colorize) { n.Extras.PutBoolean("android.colorized", colorize); return this; }
            public virtual Builder SetOngoing(bool ongoing) { n.Flags = ongoing ? n.Flags | NotificationFlags.OngoingEvent : n.Flags & ~NotificationFlags.OngoingEvent; return this; }
            public virtual Builder SetShowWhen(bool show) { n.Extras.PutBoolean("android.showWhen", show); return this; }
            public virtual Builder SetWhen(long when) { n.When = when; return this; }
            public virtual Builder SetStyle(Style style) { this.style = style; return this; }
            public virtual Builder SetVisibility([GeneratedEnum] NotificationVisibility visibility) { n.Visibility = visibility; return this; }
            public virtual Builder SetChannelId(string channelId) { n.ChannelId = channelId; return this; }
            public virtual Notification Build()
            {
                n.Actions = actions.ToList();
                style?.Apply(n);
                // Android's Builder sets When to the current time in its constructor, so an
                // explicit SetWhen(0) keeps zero. This stub fills in the time only at Build when
                // When is still zero, so SetWhen(0) is replaced by the current time.
                if (n.When == 0) n.When = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                return n;
            }
        }
    }

    public sealed class NotificationChannel : Java.Lang.Object, IParcelable
    {
        public NotificationChannel(string id, string name, [GeneratedEnum] NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
        public string Id { get; }
        public string Name { get; set; }
        public NotificationImportance Importance { get; set; }
        public bool ShouldVibrate { get; private set; }
        public bool ShouldShowLights { get; private set; }
        public bool CanShowBadge { get; private set; } = true;
        public Android.Net.Uri Sound { get; private set; }
        public void EnableLights(bool lights) => ShouldShowLights = lights;
        public void EnableVibration(bool vibration) => ShouldVibrate = vibration;
        public void SetShowBadge(bool showBadge) => CanShowBadge = showBadge;
        /// <summary>
        /// The audio attributes argument is ignored; only the sound URI is kept. Android stores
        /// both and returns the attributes from AudioAttributes.
        /// </summary>
        public void SetSound(Android.Net.Uri sound, Android.Media.AudioAttributes audioAttributes) => Sound = sound;
        public override string ToString() => "NotificationChannel{" + Id + ", " + Name + ", " + Importance + "}";
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal NotificationManager() { }
        public void Notify(int id, Notification notification) => AndroidSystem.Post(id, notification);
        /// <summary>
        /// The tag is ignored. On Android, the tag and id together identify a notification, so
        /// notifications with the same id but different tags coexist. Here they replace one
        /// another.
        /// </summary>
        public void Notify(string tag, int id, Notification notification) => AndroidSystem.Post(id, notification);
        public void Cancel(int id) => AndroidSystem.CancelNotification(id);
        /// <summary>
        /// The tag is ignored here as well, so this call cancels whatever notification holds the
        /// id, whatever tag it was posted under.
        /// </summary>
        public void Cancel(string tag, int id) => AndroidSystem.CancelNotification(id);
        public void CancelAll() { foreach (var id in AndroidSystem.Notifications.Keys.ToList()) AndroidSystem.CancelNotification(id); }
        public void CreateNotificationChannel(NotificationChannel channel) => AndroidSystem.AddChannel(channel);
        public NotificationChannel GetNotificationChannel(string channelId) => AndroidSystem.Channels.TryGetValue(channelId ?? "", out var c) ? c : null;
    }
}
