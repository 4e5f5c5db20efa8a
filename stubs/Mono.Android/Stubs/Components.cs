// Stand-in for Android's service manager, layout inflation and WebView bridge (no Mono.Android type), plus Device views of state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Stubs.Os
{
    internal static class ServiceHost
    {
        sealed class Record
        {
            public Service Service; public Type Type; public bool Started, Bound; public int LastStartId, ForegroundId = -1;
            public IBinder Binder; public Intent BindIntent;
            public readonly List<IServiceConnection> Connections = new List<IServiceConnection>();
        }
        static readonly List<Record> records = new List<Record>();

        internal static IReadOnlyList<Service> Running { get { lock (records) return records.Select(r => r.Service).ToList(); } }
        internal static void Reset() { lock (records) records.Clear(); }

        static Record Find(Type t) { lock (records) return records.FirstOrDefault(r => r.Type == t); }
        static Record Find(Service s) { lock (records) return records.FirstOrDefault(r => r.Service == s); }

        static Record GetOrCreate(Type t)
        {
            var r = Find(t);
            if (r != null) return r;
            var s = (Service)Activator.CreateInstance(t, true);
            s.Attach(AndroidSystem.Application);
            r = new Record { Service = s, Type = t };
            lock (records) records.Add(r);
            Logcat.Write("ActivityManager", "create service " + t.Name);
            s.OnCreate();
            return r;
        }

        static Type Resolve(Intent intent)
        {
            var t = AndroidSystem.ResolveService(intent);
            if (t == null) Logcat.Write("ActivityManager", "Unable to start service " + intent + ": not found");
            return t;
        }

        internal static ComponentName Start(Context c, Intent intent, bool foreground)
        {
            var t = Resolve(intent);
            if (t == null) return null;
            MainThread.Post(() =>
            {
                var r = GetOrCreate(t);
                r.Started = true;
                int id = ++r.LastStartId;
                Logcat.Write("ActivityManager", "start service " + t.Name + " #" + id + " " + intent);
                r.Service.OnStartCommand(intent, 0, id);
            });
            return new ComponentName(c ?? AndroidSystem.Application, t);
        }

        internal static bool Stop(Intent intent)
        {
            var t = AndroidSystem.ResolveService(intent);
            var r = t == null ? null : Find(t);
            if (r == null) return false;
            MainThread.Post(() => { r.Started = false; MaybeDestroy(r); });
            return true;
        }

        internal static bool StopSelf(Service s, int startId)
        {
            var r = Find(s);
            if (r == null || (startId >= 0 && startId != r.LastStartId)) return false;
            MainThread.Post(() => { r.Started = false; MaybeDestroy(r); });
            return true;
        }

        internal static bool Bind(Context c, Intent intent, IServiceConnection conn, Bind flags)
        {
            var t = Resolve(intent);
            if (t == null) return false;
            MainThread.Post(() =>
            {
                var r = flags.HasFlag(Android.Content.Bind.AutoCreate) ? GetOrCreate(t) : Find(t);
                // Without AutoCreate and with no running instance, the bind is dropped although
                // true was already returned. Android instead keeps such a binding pending until
                // the service is created.
                if (r == null) return;
                if (!r.Bound) { r.Binder = r.Service.OnBind(intent); r.Bound = true; r.BindIntent = intent; }
                if (!r.Connections.Contains(conn)) r.Connections.Add(conn);
                Logcat.Write("ActivityManager", "bind service " + t.Name + (r.Binder == null ? " (null binder)" : ""));
                if (r.Binder != null) conn.OnServiceConnected(new ComponentName(c ?? AndroidSystem.Application, t), r.Binder);
            });
            return true;
        }

        internal static void Unbind(IServiceConnection conn)
        {
            MainThread.Post(() =>
            {
                Record r;
                lock (records) r = records.FirstOrDefault(x => x.Connections.Contains(conn));
                if (r == null) return;
                r.Connections.Remove(conn);
                Logcat.Write("ActivityManager", "unbind service " + r.Type.Name);
                if (r.Connections.Count == 0) { r.Service.OnUnbind(r.BindIntent); r.Bound = false; }
                MaybeDestroy(r);
            });
        }

        static void MaybeDestroy(Record r)
        {
            if (r.Started || r.Connections.Count > 0) return;
            lock (records) if (!records.Remove(r)) return;
            if (r.ForegroundId >= 0) AndroidSystem.CancelNotification(r.ForegroundId);
            Logcat.Write("ActivityManager", "destroy service " + r.Type.Name);
            r.Service.OnDestroy();
        }

        internal static void Foreground(Service s, int id, Notification n)
        {
            var r = Find(s);
            if (r != null) r.ForegroundId = id;
            Logcat.Write("ActivityManager", s.GetType().Name + " in foreground with #" + id);
            AndroidSystem.Post(id, n);
        }

        internal static void StopForeground(Service s, bool remove)
        {
            var r = Find(s);
            if (r == null || r.ForegroundId < 0) return;
            if (remove) AndroidSystem.CancelNotification(r.ForegroundId);
            r.ForegroundId = -1;
        }
    }

    internal static class Inflater
    {
        static readonly XNamespace A = "http://schemas.android.com/apk/res/android";

        internal static View Inflate(Context c, int resource, ViewGroup root, bool attach)
        {
            var file = AndroidSystem.ResourceFile(resource);
            if (file == null) throw new Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + resource.ToString("x"));
            var top = XDocument.Load(file).Root;
            var view = Build(c, top);
            if (root == null) return view;
            var p = Params(top, root);
            if (attach) { root.AddView(view, p); return root; }
            view.LayoutParameters = p;
            return view;
        }

        static View Build(Context c, XElement e)
        {
            var name = e.Name.LocalName;
            var type = FindType(name);
            // An unknown tag becomes a FrameLayout if it has children and a View otherwise, where
            // Android throws InflateException. The <merge> and <include> tags take this path too,
            // instead of their Android handling.
            if (type == null)
            {
                type = e.HasElements ? typeof(FrameLayout) : typeof(View);
                Logcat.Write("LayoutInflater", "<" + name + "> inflated as " + type.Name);
            }
            // Only id, text, visibility and orientation are read from each element, plus width and
            // height for layout params. Android applies every attribute, such as margins, padding
            // and gravity.
            var v = (View)Activator.CreateInstance(type, c);
            string At(string n) => (string)e.Attribute(A + n);
            var id = At("id");
            if (id != null) { var i = AndroidSystem.ResourceId("id", id.Substring(id.IndexOf('/') + 1)); if (i != 0) v.Id = i; }
            if (v is TextView tv && At("text") != null) tv.Text = AndroidSystem.ResolveString(At("text"));
            switch (At("visibility")) { case "gone": v.Visibility = ViewStates.Gone; break; case "invisible": v.Visibility = ViewStates.Invisible; break; }
            if (v is LinearLayout ll) ll.Orientation = At("orientation") == "vertical" ? Android.Widget.Orientation.Vertical : Android.Widget.Orientation.Horizontal;
            if (v is ViewGroup g) foreach (var child in e.Elements()) g.AddView(Build(c, child), Params(child, g));
            return v;
        }

        static Type FindType(string name)
        {
            var simple = name.Substring(name.LastIndexOf('.') + 1);
            var mine = typeof(View).Assembly;
            foreach (var ns in new[] { "Android.Widget.", "Android.Views.", "Android.Webkit." })
            {
                var t = mine.GetType(ns + simple);
                if (t != null && typeof(View).IsAssignableFrom(t) && !t.IsAbstract) return t;
            }
            if (!name.Contains(".")) return null;
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException x) { return x.Types.Where(t => t != null); } })
                .FirstOrDefault(t => t.Name == simple && typeof(View).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(new[] { typeof(Context) }) != null);
        }

        static int Size(string s)
        {
            if (s == "match_parent" || s == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
            var num = new string((s ?? "").TakeWhile(ch => char.IsDigit(ch) || ch == '.').ToArray());
            if (!float.TryParse(num, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) return ViewGroup.LayoutParams.WrapContent;
            // Any value not ending in px is scaled by density as if it were dp, so sp ignores font
            // scale and pt, in and mm get the wrong size; Android converts each unit by its own
            // factor. For example, 16dp at density 2 gives (int)32.5, which is 32.
            return s.EndsWith("px") ? (int)f : (int)(f * AndroidSystem.Metrics().Density + 0.5f);
        }

        // As ViewGroup.generateLayoutParams: the parent's own LayoutParams type.
        static ViewGroup.LayoutParams Params(XElement e, ViewGroup parent)
        {
            int w = Size((string)e.Attribute(A + "layout_width")), h = Size((string)e.Attribute(A + "layout_height"));
            if (parent is RelativeLayout) return new RelativeLayout.LayoutParams(w, h);
            if (parent is LinearLayout) return new LinearLayout.LayoutParams(w, h);
            if (parent is FrameLayout) return new FrameLayout.LayoutParams(w, h);
            return new ViewGroup.LayoutParams(w, h);
        }
    }

    public static class Peek
    {
        public static string Name(View v)
        {
            if (v == null) return "null";
            var s = v.GetType().Name;
            if (v.Id != -1 && v.Id != 0) s += "#" + AndroidSystem.ResourceName(v.Id);
            if (v is TextView t && !string.IsNullOrEmpty(t.Text)) s += " \"" + t.Text + "\"";
            return s;
        }
    }

    public static class WebViews
    {
        static readonly List<WebView> all = new List<WebView>();
        public static IReadOnlyList<WebView> All { get { lock (all) return all.ToList(); } }
        internal static void Add(WebView w) { lock (all) all.Add(w); }
        internal static void Remove(WebView w) { lock (all) all.Remove(w); }

        public static IReadOnlyList<string> EvaluatedScripts(WebView w) { lock (w.scripts) return w.scripts.ToList(); }
        public static bool HasBridge(WebView w, string name) { lock (w.bridges) return w.bridges.ContainsKey(name); }
        public static IReadOnlyList<string> Bridges(WebView w) { lock (w.bridges) return w.bridges.Keys.ToList(); }

        /// <summary>The user taps a link in the page.</summary>
        public static void Click(WebView w, string url) => MainThread.Post(() => w.Navigate(url));

        /// <summary>The page's script calls window.objectName.method(arg); runs on the JavaBridge thread and returns the result.</summary>
        public static string CallBridge(WebView w, string objectName, string method, string arg)
        {
            Java.Lang.Object target;
            lock (w.bridges) w.bridges.TryGetValue(objectName, out target);
            if (target == null) { Logcat.Write("chromium", "Uncaught ReferenceError: " + objectName + " is not defined"); return null; }
            if (!w.Settings.JavaScriptEnabled) { Logcat.Write("chromium", "JavaScript is disabled in this WebView"); return null; }
            var m = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(x => JsName(x) == method
                && (AndroidSystem.Sdk < 17 || x.GetCustomAttribute<JavascriptInterfaceAttribute>() != null));
            if (m == null) { Logcat.Write("chromium", "Uncaught TypeError: " + objectName + "." + method + " is not a function"); return null; }
            var ps = m.GetParameters();
            // Only the first parameter gets the script's argument and the others get default
            // values, whereas a page on Android passes each argument itself.
            var args = ps.Select((p, i) => i == 0 && arg != null ? Convert(arg, p.ParameterType) : (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null)).ToArray();
            object result = null;
            var t = new Thread(() =>
            {
                try { result = m.Invoke(target, args); }
                catch (TargetInvocationException e) { Logcat.Write("chromium", "bridge " + objectName + "." + method + " threw " + e.InnerException); }
            }) { Name = "JavaBridge", IsBackground = true };
            t.Start(); t.Join();
            Logcat.Write("chromium", "bridge " + objectName + "." + method + "(" + arg + ")" + (m.ReturnType == typeof(void) ? "" : " = " + result));
            return result?.ToString();
        }

        static string JsName(MethodInfo m)
        {
            var export = m.GetCustomAttributes().FirstOrDefault(a => a.GetType().Name == "ExportAttribute");
            return export?.GetType().GetProperty("Name")?.GetValue(export) as string ?? m.Name;
        }

        static object Convert(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t == typeof(int)) return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : 0;
            if (t == typeof(double)) return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0d;
            if (t == typeof(bool)) return s == "true";
            return null;
        }
    }
}
