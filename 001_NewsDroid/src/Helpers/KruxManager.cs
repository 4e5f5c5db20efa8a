/*
 * Registers an IKruxManager implementation with the Xamarin.Forms dependency service.
 * TrackPageView copies the page and user attribute dictionaries into two Android Bundles and
 * passes them, with the screen name, to MainApplication.Instance. The nested KruxSegment receives
 * segment text through GetSegments and only writes it to App.Log.
 */
using Android.OS;

using Com.Krux.Androidsdk.Aggregator;
using News.Services;
using System.Collections.Generic;

[assembly: Xamarin.Forms.Dependency(typeof(News.Droid.Helpers.KruxManager))]
namespace News.Droid.Helpers
{
    public class KruxManager : IKruxManager
    {
        internal class KruxSegment : Java.Lang.Object, IKruxSegments
        {
            public void GetSegments(string p0)
            {
                App.Log($"CDN: {p0}");
            }
        }

        public void TrackPageView(string screenName, IDictionary<string, string> pageAttributes, IDictionary<string, string> userAttributes)
        {
            var pAttributes = new Bundle();
            var uAttributes = new Bundle();

            foreach (var attribute in pageAttributes)
                pAttributes.PutString(attribute.Key, attribute.Value);

            foreach (var attribute in userAttributes)
                uAttributes.PutString(attribute.Key, attribute.Value);

            MainApplication.Instance.TrackPageView(screenName, pAttributes, uAttributes);
        }
    }

}
