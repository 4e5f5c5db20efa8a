// Stand-in for the Java classes com.miredex.util.AnalyticsTracker and AnalyticsTracker$Dimension (the player SDK's .aar).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Android.Content;
using Stubs.Jvm;
using Stubs.Os;

namespace Stubs.Sdk
{
    // What a Java enum constant carries (java.lang.Enum's name and ordinal).
    public abstract class JavaEnum : JavaInstance
    {
        protected JavaEnum(string name, int ordinal) { Name = name; Ordinal = ordinal; }
        public string Name { get; }
        public int Ordinal { get; }
        public string name() => Name;
        public int ordinal() => Ordinal;
        public override string ToString() => Name;

        protected static T ValueOf<T>(T[] all, string name, string javaName) where T : JavaEnum =>
            all.FirstOrDefault(e => e.Name == (name ?? throw new Java.Lang.NullPointerException("Name is null")))
            ?? throw new Java.Lang.IllegalArgumentException("No enum constant " + javaName + "." + name);
    }

    // The SDK's analytics: one tracker per process; events are kept (and logged) only once it is initialized.
    [JavaClass("com/miredex/util/AnalyticsTracker")]
    public class AnalyticsTracker : JavaInstance
    {
        static AnalyticsTracker instance;
        readonly Dictionary<string, string> dimensions = new Dictionary<string, string>();
        readonly List<string> types = new List<string>(), events = new List<string>();
        readonly Stopwatch timer = new Stopwatch();
        bool initialized;

        public AnalyticsTracker(Context context, bool isTritonStdApp) { Context = context; IsStdApp = isTritonStdApp; }

        public Context Context { get; }
        public bool IsStdApp { get; }
        public IReadOnlyDictionary<string, string> Dimensions { get { lock (events) return new Dictionary<string, string>(dimensions); } }
        public IReadOnlyList<string> Types { get { lock (events) return types.ToList(); } }
        public IReadOnlyList<string> Events { get { lock (events) return events.ToList(); } }

        public static AnalyticsTracker getTracker(Context context) => getTracker(context, false);
        public static AnalyticsTracker getTracker(Context context, bool isTritonStdApp)
        {
            lock (typeof(AnalyticsTracker)) return instance ??= new AnalyticsTracker(context, isTritonStdApp);
        }

        public void addDimension(string key, string dimen) { lock (events) dimensions[key ?? "null"] = dimen; }
        public void addType(string typeValue) { lock (events) if (!types.Contains(typeValue)) types.Add(typeValue); }
        public void initialize()
        {
            lock (events) initialized = true;
            Logcat.Write("AnalyticsTracker", "initialized" + (IsStdApp ? " (standard app)" : ""));
        }

        public void startTimer() { lock (events) timer.Restart(); }
        // The milliseconds since startTimer, or -1 when the timer was not started.
        public long stopTimer()
        {
            lock (events)
            {
                if (!timer.IsRunning) return -1;
                timer.Stop();
                return timer.ElapsedMilliseconds;
            }
        }

        public void trackAdPrerollError(string adFormat, long loadTime, bool isVideo) => Track("Ad Preroll", "Error", adFormat + (isVideo ? " video" : " audio"), loadTime);
        public void trackAdPrerollSuccess(string adFormat, long loadTime, bool isVideo) => Track("Ad Preroll", "Success", adFormat + (isVideo ? " video" : " audio"), loadTime);
        public void trackOnDemandPlayError() => Track("On Demand Play", "Error", null, -1);
        public void trackOnDemandPlaySuccess() => Track("On Demand Play", "Success", null, -1);
        public void trackStreamingConnectionError(string mount, string broadcaster, long loadTime) => Track("Streaming Connection", "Error", mount + "/" + broadcaster, loadTime);
        public void trackStreamingConnectionFailed(string mount, string broadcaster, long loadTime) => Track("Streaming Connection", "Failed", mount + "/" + broadcaster, loadTime);
        public void trackStreamingConnectionGeoBlocked(string mount, string broadcaster, long loadTime) => Track("Streaming Connection", "Geo Blocked", mount + "/" + broadcaster, loadTime);
        public void trackStreamingConnectionSuccess(string mount, string broadcaster, long loadTime) => Track("Streaming Connection", "Success", mount + "/" + broadcaster, loadTime);
        public void trackStreamingConnectionUnavailable(string mount, string broadcaster, long loadTime) => Track("Streaming Connection", "Unavailable", mount + "/" + broadcaster, loadTime);

        // One event: category, action, label, load time, and the dimensions and types set so far.
        void Track(string category, string action, string label, long loadTime)
        {
            string e;
            lock (events)
            {
                e = category + " / " + action + (label == null ? "" : " / " + label) + (loadTime < 0 ? "" : " / " + loadTime + " ms") +
                    (dimensions.Count == 0 ? "" : " {" + string.Join(", ", dimensions.Select(d => d.Key + "=" + d.Value)) + "}") +
                    (types.Count == 0 ? "" : " [" + string.Join(", ", types) + "]");
                if (initialized) events.Add(e);
            }
            Logcat.Write("AnalyticsTracker", (initialized ? "event " : "not initialized, dropped: ") + e);
        }

        [JavaClass("com/miredex/util/AnalyticsTracker$Dimension", Super = "java/lang/Enum")]
        public sealed class Dimension : JavaEnum
        {
            Dimension(string name, int ordinal) : base(name, ordinal) { }
            public static readonly Dimension AdBlock = new Dimension("AdBlock", 0), AdCompanionType = new Dimension("AdCompanionType", 1),
                AdFormat = new Dimension("AdFormat", 2), AdParser = new Dimension("AdParser", 3), AdSource = new Dimension("AdSource", 4),
                AlternateContent = new Dimension("AlternateContent", 5), AudioAdaptive = new Dimension("AudioAdaptive", 6),
                Broadcaster = new Dimension("Broadcaster", 7), GaId = new Dimension("GaId", 8), HLS = new Dimension("HLS", 9),
                MediaFormat = new Dimension("MediaFormat", 10), MediaType = new Dimension("MediaType", 11), Mount = new Dimension("Mount", 12),
                SBM = new Dimension("SBM", 13), Station = new Dimension("Station", 14), Tech = new Dimension("Tech", 15);
            static readonly Dimension[] all = { AdBlock, AdCompanionType, AdFormat, AdParser, AdSource, AlternateContent, AudioAdaptive,
                Broadcaster, GaId, HLS, MediaFormat, MediaType, Mount, SBM, Station, Tech };

            public static Dimension[] values() => (Dimension[])all.Clone();
            public static Dimension valueOf(string name) => ValueOf(all, name, "com.miredex.util.AnalyticsTracker.Dimension");
        }
    }
}
