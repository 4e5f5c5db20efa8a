// Stand-in for Firebase.Analytics (Xamarin.Firebase.Analytics): events are recorded in the log, nothing is sent.
using System.Text.RegularExpressions;
using Android.Content;
using Android.OS;
using Stubs.Os;

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        static FirebaseAnalytics instance;
        static readonly object gate = new object();
        static readonly Regex ValidName = new Regex("^[A-Za-z][A-Za-z0-9_]{0,39}$");
        FirebaseAnalytics() { }

        public static FirebaseAnalytics GetInstance(Context context)
        {
            lock (gate) return instance ??= new FirebaseAnalytics();
        }

        // As the SDK: a name that is not 1-40 letters, digits or '_' starting with a letter, or that uses a
        // reserved prefix, is reported and the event dropped.
        public void LogEvent(string name, Bundle @params)
        {
            if (name == null || !ValidName.IsMatch(name) || name.StartsWith("firebase_") || name.StartsWith("google_") || name.StartsWith("ga_"))
            {
                Logcat.Write("FA", "Invalid event name. Event will not be logged (FE): " + name);
                return;
            }
            Logcat.Write("FA", "Logging event: " + name + " " + (@params?.ToString() ?? "Bundle[{}]"));
        }
    }
}
