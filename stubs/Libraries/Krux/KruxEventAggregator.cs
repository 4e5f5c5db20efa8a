// Stand-in for Com.Krux.Androidsdk.Aggregator (the Krux/Salesforce DMP Android SDK binding): no network; the
// user segments come from the config id, page views are recorded in the log.
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Android.Content;
using Android.OS;
using Stubs.Os;

namespace Com.Krux.Androidsdk.Aggregator
{
    public interface IKruxSegments : Android.Runtime.IJavaObject
    {
        void GetSegments(string p0);
    }

    public class KruxEventAggregator : Java.Lang.Object
    {
        static readonly object gate = new object();
        static string configId;
        static IKruxSegments callback;

        // Keeps the config and hands the user's segments (three ids derived from the config id) to the callback,
        // later, on the main thread, as the SDK does once its segment request returns.
        public static void Initialize(Context context, string configId, IKruxSegments segmentsCallback, bool debugFlag)
        {
            lock (gate) { KruxEventAggregator.configId = configId; callback = segmentsCallback; }
            Logcat.Write("Krux", "initialised with config " + configId + (debugFlag ? " (debug)" : ""));
            var hash = SHA1.HashData(Encoding.UTF8.GetBytes(configId ?? ""));
            var segments = string.Join(",", Enumerable.Range(0, 3).Select(i => Segment(hash, i * 4)));
            MainThread.Post(() => { Logcat.Write("Krux", "segments for " + configId + ": " + segments); segmentsCallback?.GetSegments(segments); });
        }

        static string Segment(byte[] h, int at) => "s" + (((uint)h[at] << 24 | (uint)h[at + 1] << 16 | (uint)h[at + 2] << 8 | h[at + 3]) % 100000000).ToString("D8");

        public static void TrackPageView(string pageName, Bundle pageAttributes, Bundle userAttributes)
        {
            string id; lock (gate) id = configId;
            if (id == null) { Logcat.Write("Krux", "not initialised: page view '" + pageName + "' dropped"); return; }
            Logcat.Write("Krux", "page view '" + pageName + "' page=" + pageAttributes + " user=" + userAttributes + " (config " + id + ")");
        }
    }
}
