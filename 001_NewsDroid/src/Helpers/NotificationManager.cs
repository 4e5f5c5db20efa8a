/*
 * Implements the shared INotificationManager on Android, registered through the Xamarin.Forms
 * dependency attribute, by forwarding each topic subscribe or unsubscribe request straight to the
 * current Firebase push notification plugin instance.
 */
using News.Services;
using Plugin.FirebasePushNotification;
using System;

[assembly: Xamarin.Forms.Dependency(typeof(News.Droid.Helpers.NotificationManager))]
namespace News.Droid.Helpers
{
    public class NotificationManager : INotificationManager
    {
        public void TopicSubscribe(string topic)
        {
            CrossFirebasePushNotification.Current.Subscribe(topic);
        }

        public void TopicUnsubscribe(string topic)
        {
            CrossFirebasePushNotification.Current.Unsubscribe(topic);
        }
    }
}
