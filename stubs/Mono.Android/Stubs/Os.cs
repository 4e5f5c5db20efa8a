// Stand-in for the Android OS itself (no Mono.Android type): the phone the Device drives — log, main thread, system state.
using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.Media.Session;
using Android.OS;
using Android.Views;

namespace Stubs.Os
{
    public static class Logcat
    {
        static readonly List<string> lines = new List<string>();
        static int taken;
        public static void Write(string tag, string text) { lock (lines) lines.Add(tag + ": " + text); }
        public static string[] TakeNew() { lock (lines) { var r = lines.Skip(taken).ToArray(); taken = lines.Count; return r; } }
    }

    public static class MainThread
    {
        static readonly object gate = new object();
        static readonly List<(long due, long seq, Action action)> queue = new List<(long, long, Action)>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static readonly Thread thread;
        static long seq;
        static bool running;

        static MainThread() { thread = new Thread(Loop) { IsBackground = true, Name = "main" }; thread.Start(); }

        public static bool IsCurrent => Thread.CurrentThread == thread;
        public static void Post(Action action) => PostDelayed(action, 0);
        public static void PostDelayed(Action action, long delayMillis)
        {
            lock (gate)
            {
                var item = (clock.ElapsedMilliseconds + Math.Max(0, delayMillis), ++seq, action);
                int i = queue.FindIndex(q => q.due > item.Item1);
                queue.Insert(i < 0 ? queue.Count : i, item);
                Monitor.PulseAll(gate);
            }
        }
        // Drops the queued work posted as a method of this object (a runnable's Run).
        public static void Remove(object target) { lock (gate) queue.RemoveAll(q => q.action.Target == target); }
        public static void Run(Action action) => Run<object>(() => { action(); return null; });
        public static T Run<T>(Func<T> func)
        {
            if (IsCurrent) return func();
            T result = default; ExceptionDispatchInfo error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() => { try { result = func(); } catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); } finally { done.Set(); } });
                done.Wait();
            }
            error?.Throw();
            return result;
        }
        public static void WaitIdle()
        {
            if (IsCurrent) return;
            lock (gate)
                while (running || (queue.Count > 0 && queue[0].due <= clock.ElapsedMilliseconds)) Monitor.Wait(gate, 10);
        }

        static void Loop()
        {
            while (true)
            {
                Action a;
                lock (gate)
                {
                    running = false; Monitor.PulseAll(gate);
                    while (true)
                    {
                        long now = clock.ElapsedMilliseconds;
                        if (queue.Count > 0 && queue[0].due <= now) break;
                        Monitor.Wait(gate, queue.Count == 0 ? Timeout.Infinite : (int)Math.Min(int.MaxValue, queue[0].due - now));
                    }
                    a = queue[0].action; queue.RemoveAt(0); running = true;
                }
                // An exception thrown by posted work is only logged, and the loop moves on to the
                // next item. On Android, an uncaught exception on the main thread ends the app's
                // process.
                try { a(); }
                catch (Exception e) { Logcat.Write("AndroidRuntime", "FATAL EXCEPTION: main: " + e); }
            }
        }
    }

    sealed class ActivityRequest
    {
        internal ActivityRequest(Activity from, Intent intent, int requestCode) { From = from; Intent = intent; RequestCode = requestCode; }
        public Activity From { get; }
        public Intent Intent { get; }
        public int RequestCode { get; }
    }

    public static partial class AndroidSystem
    {
        static readonly List<Activity> activities = new List<Activity>();
        static readonly Dictionary<int, Notification> notifications = new Dictionary<int, Notification>();
        static readonly Dictionary<string, NotificationChannel> channels = new Dictionary<string, NotificationChannel>();
        static readonly List<string> toasts = new List<string>();
        static readonly List<MediaSession> sessions = new List<MediaSession>();
        static readonly List<(BroadcastReceiver receiver, IntentFilter filter, Context context)> receivers = new List<(BroadcastReceiver, IntentFilter, Context)>();
        static AudioManager audio = new AudioManager();
        static NotificationManager notificationManager = new NotificationManager();
        static Android.Net.Wifi.WifiManager wifi = new Android.Net.Wifi.WifiManager();
        static bool physicalLandscape, displayLandscape;

        // The data connection: a stream player stops receiving (its position stalls) while it is down.
        public static bool NetworkUp { get; private set; } = true;
        public static event Action<bool> NetworkChanged;
        public static void Network(bool up)
        {
            NetworkUp = up;
            Logcat.Write("ConnectivityManager", "network " + (up ? "connected" : "lost"));
            NetworkChanged?.Invoke(up);
        }

        public static System.Reflection.Assembly App { get; private set; }
        public static int Sdk { get; private set; } = 33;
        public static bool IsTablet { get; private set; }
        public static string PackageName { get; set; }
        public static Application Application { get; private set; }
        public static Activity CurrentActivity { get { lock (activities) return activities.LastOrDefault(); } }
        public static IReadOnlyList<Activity> Activities { get { lock (activities) return activities.ToList(); } }
        static ActivityRequest pending;
        public static (Intent Intent, int RequestCode)? PendingActivityRequest { get { var p = pending; return p == null ? null : (p.Intent, p.RequestCode); } }
        public static AudioManager AudioManager => audio;
        public static IReadOnlyDictionary<int, Notification> Notifications { get { lock (notifications) return new Dictionary<int, Notification>(notifications); } }
        internal static IReadOnlyDictionary<string, NotificationChannel> Channels { get { lock (channels) return new Dictionary<string, NotificationChannel>(channels); } }
        public static IReadOnlyList<string> Toasts { get { lock (toasts) return toasts.ToList(); } }
        public static MediaSession ActiveMediaSession { get { lock (sessions) return sessions.LastOrDefault(); } }
        public static IReadOnlyList<Service> Services => ServiceHost.Running;
        public static bool DeviceLandscape => physicalLandscape;
        public static event Action ConfigurationChanged;

        public static void Configure(System.Reflection.Assembly app, Type resourceClass, string resDir, int sdk, bool tablet)
        {
            App = app; Sdk = sdk; IsTablet = tablet;
            lock (activities) activities.Clear();
            lock (notifications) notifications.Clear();
            lock (channels) channels.Clear();
            lock (toasts) toasts.Clear();
            lock (sessions) sessions.Clear();
            lock (receivers) receivers.Clear();
            ServiceHost.Reset();
            audio = new AudioManager(); notificationManager = new NotificationManager(); wifi = new Android.Net.Wifi.WifiManager();
            Application = null; pending = null; physicalLandscape = displayLandscape = false;
            LoadResources(resourceClass, resDir);
            Logcat.Write("SystemServer", "phone ready: " + (tablet ? "tablet" : "phone") + ", API " + sdk + ", package " + PackageName);
        }

        // ---- the app and its components (what the manifest would say, from the attributes) ----
        static IEnumerable<Type> AppTypes => App == null ? Type.EmptyTypes : App.GetTypes().Where(t => !t.IsAbstract);
        static IEnumerable<IntentFilterAttribute> Filters(Type t) => t.GetCustomAttributes(typeof(IntentFilterAttribute), false).Cast<IntentFilterAttribute>();
        static T Attr<T>(Type t) where T : Attribute => (T)t.GetCustomAttributes(typeof(T), false).FirstOrDefault();
        internal static Type LauncherActivity => AppTypes.FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && Attr<ActivityAttribute>(t)?.MainLauncher == true);

        static readonly Dictionary<Type, string> classNames = new Dictionary<Type, string>();
        public static string ClassName(Type t)
        {
            lock (classNames)
            {
                if (classNames.TryGetValue(t, out var n)) return n;
                var from = typeof(Java.Lang.Class).GetMethod("FromType", new[] { typeof(Type) });
                object cls = from != null ? from.Invoke(null, new object[] { t }) : typeof(Java.Lang.Class).GetConstructor(new[] { typeof(Type) })?.Invoke(new object[] { t });
                return classNames[t] = (cls as Java.Lang.Class)?.Name ?? t.FullName;
            }
        }

        static Type ComponentType(ComponentName c, Type kind)
            => c == null ? null : c.Type ?? AppTypes.FirstOrDefault(t => kind.IsAssignableFrom(t) && (ClassName(t) == c.ClassName || t.FullName == c.ClassName || t.Name == c.ClassName));

        /// <summary>
        /// Only the action, the data scheme, the host and the path prefixes are tested here. Intent
        /// categories and MIME types are ignored. Android's intent resolution also requires every
        /// category of the intent to appear in the filter, and it tests the data type.
        /// </summary>
        static bool Matches(IntentFilterAttribute f, Intent i)
        {
            if (f.Actions == null || !f.Actions.Contains(i.Action)) return false;
            var prefixes = (f.DataPathPrefixes ?? new string[0]).Concat(f.DataPathPrefix == null ? new string[0] : new[] { f.DataPathPrefix }).ToList();
            var u = i.Data;
            if (u == null) return f.DataScheme == null;
            if (!string.Equals(f.DataScheme, u.Scheme, StringComparison.OrdinalIgnoreCase)) return false;
            if (f.DataHost != null && !string.Equals(f.DataHost, u.Host, StringComparison.OrdinalIgnoreCase)) return false;
            return prefixes.Count == 0 || prefixes.Any(p => (u.Path ?? "").StartsWith(p, StringComparison.Ordinal));
        }

        static Type Resolve(Intent i, Type kind)
        {
            var t = ComponentType(i.Component, kind);
            if (t != null || i.Component != null) return t;
            if (kind == typeof(Activity) && i.Action == Intent.ActionMain && i.HasCategory(Intent.CategoryLauncher)) return LauncherActivity;
            return AppTypes.Where(x => kind.IsAssignableFrom(x))
                .SelectMany(x => Filters(x).Where(f => Matches(f, i)).Select(f => (x, f.Priority)))
                .OrderByDescending(p => p.Priority).Select(p => p.x).FirstOrDefault();
        }
        internal static Type ResolveService(Intent i) => Resolve(i, typeof(Service));

        // ---- application and activities ----
        public static Application StartApplication()
        {
            return MainThread.Run(() =>
            {
                var t = AppTypes.FirstOrDefault(x => typeof(Application).IsAssignableFrom(x) && Attr<ApplicationAttribute>(x) != null);
                var ctor = t?.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) }, null);
                Application = ctor != null ? (Application)ctor.Invoke(new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer }) : new Application();
                Logcat.Write("ActivityManager", "Start proc " + PackageName + " for application " + Application.GetType().FullName);
                Application.OnCreate();
                return Application;
            });
        }

        public static Activity StartActivity(Intent intent = null)
        {
            intent ??= PackageManager_Launch();
            var t = Resolve(intent, typeof(Activity));
            if (t == null) { Unhandled(intent); return null; }
            return MainThread.Run(() => Launch(t, intent, null, -1));
        }

        static Intent PackageManager_Launch() => (Application ?? (Context)new Application()).PackageManager.GetLaunchIntentForPackage(PackageName);

        /// <summary>
        /// Android's startActivity throws ActivityNotFoundException when nothing resolves an
        /// intent. Here that case only writes a log line and the caller carries on, so
        /// StartActivity returns null.
        /// </summary>
        static void Unhandled(Intent intent)
        {
            if (intent.Action == Intent.ActionView && intent.Data != null) Logcat.Write("ActivityManager", "no app activity for " + intent + ": opened in the browser");
            else Logcat.Write("ActivityManager", "No Activity found to handle " + intent);
        }

        internal static void StartActivityFrom(Context from, Intent intent, int requestCode)
        {
            var t = Resolve(intent, typeof(Activity));
            var requester = from as Activity;
            if (t == null)
            {
                if (requestCode >= 0 && requester != null)
                {
                    pending = new ActivityRequest(requester, intent, requestCode);
                    Logcat.Write("ActivityManager", "START " + intent + " for result " + requestCode + " (another app's activity)");
                    MainThread.Post(() => { if (requester.resumed) requester.Call("pause"); });
                }
                else Unhandled(intent);
                return;
            }
            MainThread.Post(() => Launch(t, intent, requester, requestCode));
        }

        static Activity Launch(Type t, Intent intent, Activity requester, int requestCode)
        {
            var attr = Attr<ActivityAttribute>(t);
            Activity existing; Activity top;
            lock (activities) { existing = activities.LastOrDefault(a => a.GetType() == t); top = activities.LastOrDefault(); }
            var mode = attr?.LaunchMode ?? LaunchMode.Multiple;
            bool reuse = existing != null && (mode == LaunchMode.SingleTask || mode == LaunchMode.SingleInstance
                || ((mode == LaunchMode.SingleTop || intent.Flags.HasFlag(ActivityFlags.SingleTop)) && existing == top));
            Logcat.Write("ActivityManager", "START " + intent + (reuse ? " -> existing " : " -> new ") + t.Name);
            if (reuse)
            {
                lock (activities) foreach (var above in activities.SkipWhile(a => a != existing).Skip(1).Reverse().ToList()) Destroy(above);
                bool wasResumed = existing.resumed;
                if (wasResumed) existing.Call("pause");
                existing.Call("new", intent);
                if (!wasResumed && existing != top) { existing.Call("restart"); existing.Call("start"); }
                existing.Call("resume");
                return existing;
            }
            var activity = (Activity)Activator.CreateInstance(t, true);
            activity.Attach(Application);
            activity.Intent = intent;
            if (attr?.Theme != null) activity.themeName = attr.Theme.Replace("@style/", "");
            if (top != null && top.resumed) top.Call("pause");
            lock (activities) activities.Add(activity);
            activity.Call("create");
            activity.Call("start");
            activity.Call("resume");
            // The covered activity is stopped without a call to save its instance state. Android
            // makes that call for an activity that leaves the foreground.
            if (top != null) top.Call("stop");
            return activity;
        }

        static void Destroy(Activity a)
        {
            if (a.resumed) a.Call("pause");
            a.Call("stop"); a.Call("destroy");
            lock (activities) activities.Remove(a);
        }

        internal static void Finish(Activity a)
        {
            a.finished = true;
            MainThread.Post(() =>
            {
                Activity below;
                lock (activities) { if (!activities.Contains(a)) return; below = activities.TakeWhile(x => x != a).LastOrDefault(); }
                bool wasTop = a == CurrentActivity;
                if (a.resumed) a.Call("pause");
                lock (activities) activities.Remove(a);
                if (wasTop && below != null) { below.Call("restart"); below.Call("start"); below.Call("resume"); }
                a.Call("stop"); a.Call("destroy");
                Logcat.Write("ActivityManager", "finished " + a.GetType().Name);
            });
        }

        internal static void Recreate(Activity a)
        {
            MainThread.Post(() =>
            {
                var state = new Bundle();
                if (a.resumed) a.Call("pause");
                a.Call("save", null, state); a.Call("stop"); a.Call("destroy");
                var b = (Activity)Activator.CreateInstance(a.GetType(), true);
                b.Attach(Application); b.Intent = a.Intent; b.themeName = a.themeName;
                lock (activities) { int i = activities.IndexOf(a); if (i >= 0) activities[i] = b; else activities.Add(b); }
                b.Call("create", null, state); b.Call("start"); b.Call("resume");
                Logcat.Write("ActivityManager", "recreated " + b.GetType().Name);
            });
        }

        internal static void Lifecycle(Action<Application.IActivityLifecycleCallbacks> call)
        {
            var app = Application; if (app == null) return;
            Application.IActivityLifecycleCallbacks[] cbs;
            lock (app.callbacks) cbs = app.callbacks.ToArray();
            foreach (var c in cbs) call(c);
        }

        public static void DeliverActivityResult(int requestCode, Result result, Intent data)
        {
            var req = pending;
            pending = null;
            MainThread.Run(() =>
            {
                var target = req?.From ?? CurrentActivity;
                if (target == null) return;
                Logcat.Write("ActivityManager", "result " + requestCode + " " + result + " -> " + target.GetType().Name + (data != null ? " " + data : ""));
                target.DeliverResult(requestCode, result, data);
                if (!target.resumed && target == CurrentActivity) target.Call("resume");
            });
        }

        // ---- keys, rotation, audio focus, media keys ----
        public static void SendKey(Keycode code)
        {
            MainThread.Run(() =>
            {
                var a = CurrentActivity;
                var down = new KeyEvent(KeyEventActions.Down, code);
                bool handled = a != null && a.OnKeyDown(code, down);
                if (!handled) Fallback(down);
                var up = new KeyEvent(KeyEventActions.Up, code);
                up.Track(down.IsTracking);
                handled = a != null && a.OnKeyUp(code, up);
                if (!handled) Fallback(up);
            });
        }

        static void Fallback(KeyEvent e)
        {
            switch (e.KeyCode)
            {
                case Keycode.VolumeUp:
                case Keycode.VolumeDown:
                    if (e.Action == KeyEventActions.Down)
                        audio.AdjustStreamVolume(Android.Media.Stream.Music, e.KeyCode == Keycode.VolumeUp ? Adjust.Raise : Adjust.Lower, VolumeNotificationFlags.ShowUi);
                    break;
                case Keycode.MediaPlay: case Keycode.MediaPause: case Keycode.MediaPlayPause: case Keycode.MediaStop:
                case Keycode.MediaNext: case Keycode.MediaPrevious: case Keycode.Headsethook: case Keycode.MediaRewind: case Keycode.MediaFastForward:
                    DispatchMediaKey(e);
                    break;
            }
        }

        public static void MediaButton(Keycode code)
        {
            DispatchMediaKey(new KeyEvent(KeyEventActions.Down, code));
            DispatchMediaKey(new KeyEvent(KeyEventActions.Up, code));
        }

        static void DispatchMediaKey(KeyEvent e)
        {
            var s = ActiveMediaSession;
            if (s != null && s.Flags.HasFlag(MediaSessionFlags.HandlesMediaButtons) && s.callback != null)
            {
                var cb = s.callback;
                var i = new Intent(Intent.ActionMediaButton).PutExtra(Intent.ExtraKeyEvent, e);
                Logcat.Write("MediaSessionService", "media key " + e.KeyCode + " " + e.Action + " -> session " + s.Tag);
                MainThread.Post(() => cb.OnMediaButtonEvent(i));
                return;
            }
            ComponentName target;
            lock (audio.mediaButtonReceivers) target = audio.mediaButtonReceivers.LastOrDefault();
            // No session and no registered receiver: the key goes to every receiver the manifest declares for it.
            var intent = new Intent(Intent.ActionMediaButton) { Component = target }.PutExtra(Intent.ExtraKeyEvent, e);
            Broadcast(intent);
        }

        public static bool AudioFocus(AudioFocus change)
        {
            AudioManager.IOnAudioFocusChangeListener l;
            lock (audio.focusStack) { l = audio.focusStack.LastOrDefault(); if (change == Android.Media.AudioFocus.Loss && l != null) audio.focusStack.Remove(l); }
            Logcat.Write("AudioManager", "focus change " + change + (l == null ? ": nobody holds focus" : ""));
            if (l == null) return false;
            MainThread.Post(() => l.OnAudioFocusChange(change));
            return true;
        }

        public static void Rotate()
        {
            physicalLandscape = !physicalLandscape;
            Logcat.Write("WindowManager", "device turned to " + (physicalLandscape ? "landscape" : "portrait"));
            UpdateDisplay();
        }

        internal static void OrientationRequested(Activity a) { if (a == CurrentActivity || CurrentActivity == null) UpdateDisplay(); }

        static void UpdateDisplay()
        {
            MainThread.Post(() =>
            {
                var a = CurrentActivity;
                bool want;
                switch (a?.RequestedOrientation ?? ScreenOrientation.Unspecified)
                {
                    case ScreenOrientation.Portrait: case ScreenOrientation.SensorPortrait: case ScreenOrientation.ReversePortrait: case ScreenOrientation.UserPortrait: case ScreenOrientation.Nosensor: want = false; break;
                    case ScreenOrientation.Landscape: case ScreenOrientation.SensorLandscape: case ScreenOrientation.ReverseLandscape: case ScreenOrientation.UserLandscape: want = true; break;
                    case ScreenOrientation.Locked: want = displayLandscape; break;
                    default: want = physicalLandscape; break;
                }
                if (want == displayLandscape) return;
                displayLandscape = want;
                var m = Metrics();
                Logcat.Write("WindowManager", "display rotated: " + m.WidthPixels + "x" + m.HeightPixels);
                var config = new Android.Content.Res.Configuration();
                Application?.OnConfigurationChanged(config);
                if (a != null)
                {
                    var handles = Attr<ActivityAttribute>(a.GetType())?.ConfigurationChanges ?? 0;
                    if (handles.HasFlag(ConfigChanges.Orientation) && handles.HasFlag(ConfigChanges.ScreenSize)) a.OnConfigurationChanged(config);
                    else Recreate(a);
                }
                ConfigurationChanged?.Invoke();
            });
        }

        public static Android.Util.DisplayMetrics Metrics()
        {
            // The screen always reports 1080x1920 at density 3 (DensityDpi 480) on a phone and
            // 1600x2560 at density 2 (DensityDpi 320) on a tablet, with width and height swapped
            // in landscape. Android reports the device's real display.
            int w = IsTablet ? 1600 : 1080, h = IsTablet ? 2560 : 1920;
            float d = IsTablet ? 2f : 3f;
            if (displayLandscape) (w, h) = (h, w);
            return new Android.Util.DisplayMetrics { WidthPixels = w, HeightPixels = h, Density = d, DensityDpi = (int)(160 * d) };
        }

        // ---- broadcasts ----
        public static void Broadcast(Intent intent)
        {
            var targets = new List<(int prio, Func<BroadcastReceiver> make, Context ctx)>();
            var explicitType = ComponentType(intent.Component, typeof(BroadcastReceiver));
            foreach (var t in AppTypes.Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && Attr<BroadcastReceiverAttribute>(t) != null))
            {
                if (intent.Component != null) { if (t == explicitType) targets.Add((0, () => (BroadcastReceiver)Activator.CreateInstance(t, true), null)); continue; }
                var f = Filters(t).Where(x => Matches(x, intent)).OrderByDescending(x => x.Priority).FirstOrDefault();
                if (f != null) targets.Add((f.Priority, () => (BroadcastReceiver)Activator.CreateInstance(t, true), null));
            }
            if (intent.Component == null)
                lock (receivers) foreach (var r in receivers.Where(r => r.filter.HasAction(intent.Action))) { var rr = r; targets.Add((rr.filter.Priority, () => rr.receiver, rr.context)); }
            Logcat.Write("ActivityManager", "broadcast " + intent + " to " + targets.Count + " receiver(s)");
            foreach (var target in targets.OrderByDescending(x => x.prio))
            {
                var t = target;
                MainThread.Post(() => { var r = t.make(); Logcat.Write("ActivityManager", "deliver to " + r.GetType().Name); r.OnReceive(t.ctx ?? (Context)Application, intent); });
            }
        }
        internal static void Register(Context c, BroadcastReceiver r, IntentFilter f) { lock (receivers) receivers.Add((r, f, c)); }
        internal static void Unregister(BroadcastReceiver r) { lock (receivers) receivers.RemoveAll(x => x.receiver == r); }

        // ---- system services, notifications, toasts, sessions ----
        internal static Java.Lang.Object GetSystemService(Context c, string name)
        {
            // Only these four names give a service object. Any other name, such as
            // Context.ConnectivityService, gives null and a log line. Android returns its manager
            // for each registered service name.
            switch (name)
            {
                case Context.AudioService: return audio;
                case Context.NotificationService: return notificationManager;
                case Context.WifiService: return wifi;
                case Context.LayoutInflaterService: return LayoutInflater.From(c);
            }
            Logcat.Write("SystemServiceRegistry", "no stand-in for system service '" + name + "'");
            return null;
        }

        internal static void Post(int id, Notification n)
        {
            // Apart from the channel check for API 26 and later, no permission is checked. The
            // runtime notification permission that Android 13 (API 33) requires is never asked
            // for.
            if (Sdk >= 26 && n.ChannelId != null && !Channels.ContainsKey(n.ChannelId))
            { Logcat.Write("NotificationService", "No Channel found for channelId=" + n.ChannelId + ", notification #" + id + " not shown"); return; }
            lock (notifications) notifications[id] = n;
            Logcat.Write("NotificationManager", "notify #" + id + " " + n);
        }
        internal static void CancelNotification(int id) { bool had; lock (notifications) had = notifications.Remove(id); if (had) Logcat.Write("NotificationManager", "cancel #" + id); }
        internal static void AddChannel(NotificationChannel c) { if (Sdk < 26) throw new Java.Lang.Exception("java.lang.NoSuchMethodError: createNotificationChannel (API 26)"); lock (channels) channels[c.Id] = c; Logcat.Write("NotificationManager", "channel " + c); }

        internal static void ShowToast(string text, Android.Widget.ToastLength length)
        {
            lock (toasts) toasts.Add(text);
            Logcat.Write("Toast", text + " (" + length + ")");
        }

        internal static void SessionActive(MediaSession s, bool active)
        {
            lock (sessions) { sessions.Remove(s); if (active) sessions.Add(s); }
        }
    }
}
