// Stand-in for Xamarin.Forms.Platform.Android.AppLinks.AndroidAppLinks (Xamarin.Forms.AppLinks package): Application.AppLinks.
using System;
using Android.App;
using Stubs.Os;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppLinks;

namespace Xamarin.Forms.Platform.Android.AppLinks
{
    public class AndroidAppLinks : IAppLinks
    {
        internal static AndroidAppLinks Current { get; private set; }

        public static void Init(Activity activity) => Current = new AndroidAppLinks();

        // The real one indexes links with Firebase App Indexing; here they are recorded.
        public void RegisterLink(IAppLinkEntry appLink) => Logcat.Write("AppLinks", "register " + appLink.AppLinkUri + " \"" + appLink.Title + "\"");
        public void DeregisterLink(IAppLinkEntry appLink) => DeregisterLink(appLink.AppLinkUri);
        public void DeregisterLink(Uri uri) => Logcat.Write("AppLinks", "deregister " + uri);
    }
}

namespace Stubs.Forms
{
    // What LoadApplication gives the Application, as the real AndroidAppIndexProvider: AppLinks once AndroidAppLinks.Init ran.
    sealed class AppIndexProvider : IAppIndexingProvider
    {
        public IAppLinks AppLinks => AndroidAppLinks.Current;
    }
}
