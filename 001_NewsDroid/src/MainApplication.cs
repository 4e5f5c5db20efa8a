/*
 * Sets up app-wide services when the Android process starts: push notifications through the
 * Firebase plugin, App Center events for received and opened pushes, the Krux event aggregator,
 * and current-activity tracking. OnCreate wires these up in order and publishes the object through
 * Instance only at the end. Opened pushes are copied into App.FCMRemoteNotification for the shared
 * app code to read. TrackPageView forwards screen views to the aggregator that OnCreate
 * initialized.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Com.Krux.Androidsdk.Aggregator;
using Microsoft.AppCenter.Analytics;
using Plugin.CurrentActivity;
using Plugin.FirebasePushNotification;
namespace News.Droid
{
    [Application(Debuggable = false)]
    public class MainApplication : Application, Application.IActivityLifecycleCallbacks
    {
        /// <summary>
        /// Page name passed to App.ExceptionDescription so that errors logged from this class can
        /// be told apart.
        /// </summary>
        private string _pageName = "android_MainApplication";

        /// <summary>
        /// Xamarin uses this constructor when Android creates the application object from the Java
        /// side, and it only hands the native handle to the base.
        /// </summary>
        public MainApplication(IntPtr handle, JniHandleOwnership transfer)
                                : base(handle, transfer)
        {
        }

        public static MainApplication Instance { get; private set; }

        /// <summary>
        /// Registers this object for activity lifecycle callbacks before CrossCurrentActivity is
        /// initialized, so the callbacks below keep the plugin's current activity up to date from
        /// the first activity on.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            RegisterActivityLifecycleCallbacks(this);
            CrossCurrentActivity.Current.Init(this);

            // Notification channels exist only from Oreo on, so the default channel ID and name
            // are set only there, before Initialize runs.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                FirebasePushNotificationManager.DefaultNotificationChannelId = "DefaultChannel";
                FirebasePushNotificationManager.DefaultNotificationChannelName = "General";
            }

            // Registers two action categories: "message" with Reply and Forward, which bring the
            // app to the foreground, and "request" with Accept and Reject, which use the default
            // type and the "check" and "cancel" icons.
            FirebasePushNotificationManager.Initialize(this, new NotificationUserCategory[]
            {
                new NotificationUserCategory(
                    "message",
                    new System.Collections.Generic.List<NotificationUserAction> {
                        new NotificationUserAction("Reply", "Reply", NotificationActionType.Foreground),
                        new NotificationUserAction("Forward", "Forward", NotificationActionType.Foreground)
                    }),
                new NotificationUserCategory(
                    "request",
                    new System.Collections.Generic.List<NotificationUserAction> {
                        new NotificationUserAction("Accept", "Accept", NotificationActionType.Default, "check"),
                        new NotificationUserAction("Reject", "Reject", NotificationActionType.Default, "cancel")
                    })
            }, false, true, true);

            CrossFirebasePushNotification.Current.OnNotificationReceived += (s, p) =>
            {
                App.Log("Received");

                try
                {
                    // Builds one log line from the current token and every data pair; for data
                    // {title: "A"} the tracked event ends with "Key: title Value : A; ".
                    string e = $"FCM Received with token {CrossFirebasePushNotification.Current.Token} ";

                    foreach (var data in p.Data)
                    {
                        e += $"Key: {data.Key} Value : {data.Value}; ";
                    }

                    Analytics.TrackEvent($"Received FCM. Data: {e}");
                }
                catch (Exception e)
                {
                    App.ExceptionDescription(_pageName, "CrossFirebasePushNotification.Current.OnNotificationReceived", e);
                }
            };
            CrossFirebasePushNotification.Current.OnNotificationOpened += (s, p) =>
                {
                    App.Log("Opened");

                    Models.FCMRemoteNotificationDto remoteNotification = new Models.FCMRemoteNotificationDto();
                    // Each of the eight known keys is copied when present, and a key missing from
                    // the payload becomes an empty string rather than null.
                    remoteNotification.Action_notification_id = p.Data.ContainsKey("action_notification_id") ? p.Data["action_notification_id"].ToString() : "";
                    remoteNotification.Action_notification_tag = p.Data.ContainsKey("action_notification_tag") ? p.Data["action_notification_tag"].ToString() : "";
                    remoteNotification.Body = p.Data.ContainsKey("body") ? p.Data["body"].ToString() : "";
                    remoteNotification.ItemId = p.Data.ContainsKey("itemId") ? p.Data["itemId"].ToString() : "";
                    remoteNotification.NotificationArea = p.Data.ContainsKey("notificationArea") ? p.Data["notificationArea"].ToString() : "";
                    remoteNotification.Title = p.Data.ContainsKey("title") ? p.Data["title"].ToString() : "";
                    remoteNotification.Url = p.Data.ContainsKey("url") ? p.Data["url"].ToString() : "";
                    remoteNotification.VideoId = p.Data.ContainsKey("videoId") ? p.Data["videoId"].ToString() : "";
                    // Stored on App so that the shared code can act on the opened notification.
                    App.FCMRemoteNotification = remoteNotification;

                    try
                    {
                        string e = $"FCM Opened with token {CrossFirebasePushNotification.Current.Token} ";

                        foreach (var data in p.Data)
                        {
                            e += $"Key: {data.Key} Value : {data.Value}; ";
                        }

                        Analytics.TrackEvent($"Opened FCM. Data: {e}");
                    }
                    catch (Exception e)
                    {
                        App.ExceptionDescription(_pageName, "CrossFirebasePushNotification.Current.OnNotificationOpened", e);
                    }
                };
            CrossFirebasePushNotification.Current.OnNotificationAction += (s, p) =>
                {
                    App.Log("Action");
                };
            CrossFirebasePushNotification.Current.OnNotificationDeleted += (s, p) =>
                {
                    App.Log("Deleted");
                };

            // The debug flag chooses between the SIT and PRD config IDs, and both calls pass a
            // KruxSegment whose callback only logs the segments.
            if (Data.Constants.IsDebugging)
                KruxEventAggregator.Initialize(this, Data.Constants.DMPConfigId_SIT, new KruxSegment(), false);
            else
                KruxEventAggregator.Initialize(this, Data.Constants.DMPConfigId_PRD, new KruxSegment(), false);

            // Set last, so code that reads MainApplication.Instance sees null until all of the
            // setup above has run.
            Instance = this;
        }
        public override void OnTerminate()
        {
            base.OnTerminate();
        }
        /// <summary>
        /// Created, Started and Resumed each store the activity, so the plugin follows whichever
        /// activity most recently entered one of those states; the remaining callbacks leave it
        /// unchanged.
        /// </summary>
        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }
        public void OnActivityDestroyed(Activity activity)
        {
        }
        public void OnActivityPaused(Activity activity)
        {
        }
        public void OnActivityResumed(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }
        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }
        public void OnActivityStarted(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }
        public void OnActivityStopped(Activity activity)
        {
        }

        /// <summary>
        /// Relies on KruxEventAggregator having been initialized in OnCreate.
        /// </summary>
        public void TrackPageView(string screenName, Bundle pageAttributes, Bundle userAttributes)
        {
            KruxEventAggregator.TrackPageView(screenName, pageAttributes, userAttributes);
        }
        internal class KruxSegment : Java.Lang.Object, IKruxSegments
        {
            /// <summary>
            /// Receives the segment string from the aggregator and only writes it to the app log
            /// with a "CDN: " prefix.
            /// </summary>
            public void GetSegments(string p0)
            {
                App.Log("CDN: " + p0);
            }
        }
    }
}
