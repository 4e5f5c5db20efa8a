/*
 * Supplies the device's advertising ID for the IAdInfo dependency. RefreshInfo fetches the ID info
 * on a background thread and stores it in a field, and GetAdvertisementId later reads that field.
 * Call RefreshInfo first and let its thread finish. Until then, or while the user limits ad
 * tracking, the literal text "null" is returned.
 */
using Android.App;
using Google.Ads.Identifier;
using News.Models;
using System;
using System.Threading;

[assembly: Xamarin.Forms.Dependency(typeof(News.Droid.Renderers.AdvertisementInfoRenderer))]
namespace News.Droid.Renderers
{
    public class AdvertisementInfoRenderer : IAdInfo
    {
        private string _pageName = "Android_AdvertisementInfoRenderer";
        private AdvertisingIdClient.Info _idInfo;

        public void RefreshInfo()
        {
            // The lookup runs off the calling thread, so RefreshInfo returns before _idInfo is
            // set, and a failure is only logged.
            Thread thread = new Thread(() =>
            {
                try
                {
                    _idInfo = AdvertisingIdClient.GetAdvertisingIdInfo(Application.Context);
                }
                catch (Exception ex)
                {
                    App.ExceptionDescription(_pageName, "Init", ex);
                }
            });

            thread.Start();
        }

        public string GetAdvertisementId()
        {
            try
            {
                if (_idInfo != null)
                {
                    if (!_idInfo.IsLimitAdTrackingEnabled)
                    {
                        return _idInfo.Id;
                    }
                }
            }
            catch (Exception ex)
            {
                App.ExceptionDescription(_pageName, "GetAdvertisementId", ex);
            }

            // A text value, not a null reference, returned when no info is loaded, tracking is
            // limited or reading failed.
            return "null";
        }
    }
}
