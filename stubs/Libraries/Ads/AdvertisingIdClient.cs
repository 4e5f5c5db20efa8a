// Stand-in for Google.Ads.Identifier (Play services ads-identifier): the id the Device keeps for this phone.
using System;
using System.Threading;
using Android.Content;
using Stubs.Os;

namespace Google.Ads.Identifier
{
    public class AdvertisingIdClient : Java.Lang.Object
    {
        // Blocks while it asks Play services (about 100 ms here); like the real call it refuses the main thread.
        public static Info GetAdvertisingIdInfo(Context context)
        {
            if (MainThread.IsCurrent) throw new Java.Lang.RuntimeException("Calling this from your main thread can lead to deadlock");
            Thread.Sleep(100);
            var id = Stubs.Ads.AdIdSettings.Id;
            if (id == null) throw new Java.Lang.Exception("GooglePlayServicesNotAvailableException: Google Play services is missing.");
            bool limited = Stubs.Ads.AdIdSettings.LimitAdTracking;
            var info = new Info(limited ? "00000000-0000-0000-0000-000000000000" : id, limited);
            Logcat.Write("AdvertisingIdClient", "advertising id " + info.Id + (limited ? " (limit ad tracking)" : ""));
            return info;
        }

        public sealed class Info : Java.Lang.Object
        {
            internal Info(string id, bool limited) { Id = id; IsLimitAdTrackingEnabled = limited; }
            public string Id { get; }
            public bool IsLimitAdTrackingEnabled { get; }
        }
    }
}

namespace Stubs.Ads
{
    // Set by the Device: this phone's advertising id and the user's "opt out of ads personalisation" switch.
    public static class AdIdSettings
    {
        public static string Id { get; set; }
        public static bool LimitAdTracking { get; set; }
    }
}
