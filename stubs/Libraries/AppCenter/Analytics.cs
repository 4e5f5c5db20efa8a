// Stand-in for Microsoft.AppCenter.Analytics (Microsoft.AppCenter.Analytics): events are recorded in the log.
using System.Collections.Generic;
using System.Linq;
using Stubs.Os;

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
            => Logcat.Write("AppCenterAnalytics", "TrackEvent " + name + (properties == null ? "" : " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}"));
    }
}
