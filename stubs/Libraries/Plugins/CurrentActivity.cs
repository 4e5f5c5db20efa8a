// Stand-in for Plugin.CurrentActivity (Plugin.CurrentActivity): follows the activity that came forward last.
using Android.App;
using Android.OS;
using Stubs.Os;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
        void Init(Application application);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();

        sealed class CurrentActivityImplementation : Java.Lang.Object, ICurrentActivity, Application.IActivityLifecycleCallbacks
        {
            Activity activity;
            public Activity Activity
            {
                get => activity;
                set { if (value != activity) Logcat.Write("CurrentActivity", "current activity " + value?.GetType().Name); activity = value; }
            }
            public void Init(Application application) => application.RegisterActivityLifecycleCallbacks(this);
            public void OnActivityCreated(Activity a, Bundle savedInstanceState) => Activity = a;
            public void OnActivityResumed(Activity a) => Activity = a;
            public void OnActivityStarted(Activity a) { }
            public void OnActivityPaused(Activity a) { }
            public void OnActivityStopped(Activity a) { }
            public void OnActivityDestroyed(Activity a) { if (a == activity) Activity = null; }
            public void OnActivitySaveInstanceState(Activity a, Bundle outState) { }
        }
    }
}
