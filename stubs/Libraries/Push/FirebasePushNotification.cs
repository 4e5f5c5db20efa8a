// Stand-in for Plugin.FirebasePushNotification (Plugin.FirebasePushNotification, Android side): token, topics,
// categories, the default notification of a received message, and the events; messages come from the Device.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.OS;
using Stubs.Os;
using NotificationCompat = AndroidX.Core.App.NotificationCompat;

namespace Plugin.FirebasePushNotification
{
    public delegate void FirebasePushNotificationDataEventHandler(object source, FirebasePushNotificationDataEventArgs e);
    public delegate void FirebasePushNotificationResponseEventHandler(object source, FirebasePushNotificationResponseEventArgs e);

    public enum NotificationActionType { Default, AuthenticationRequired, Foreground, Destructive }
    public enum NotificationCategoryType { Default, Custom, Dismiss }

    public class NotificationUserAction
    {
        public NotificationUserAction(string id, string title, NotificationActionType type = NotificationActionType.Default, string icon = "")
        { Id = id; Title = title; Type = type; Icon = icon; }
        public string Id { get; }
        public string Title { get; }
        public NotificationActionType Type { get; }
        public string Icon { get; }
    }

    public class NotificationUserCategory
    {
        public NotificationUserCategory(string category, List<NotificationUserAction> actions, NotificationCategoryType type = NotificationCategoryType.Default)
        { Category = category; Actions = actions; Type = type; }
        public string Category { get; }
        public List<NotificationUserAction> Actions { get; }
        public NotificationCategoryType Type { get; }
    }

    public class FirebasePushNotificationDataEventArgs : EventArgs
    {
        public FirebasePushNotificationDataEventArgs(IDictionary<string, object> data) { Data = data; }
        public IDictionary<string, object> Data { get; }
    }

    public class FirebasePushNotificationResponseEventArgs : EventArgs
    {
        public FirebasePushNotificationResponseEventArgs(IDictionary<string, object> data, string identifier = "", NotificationCategoryType type = NotificationCategoryType.Default)
        { Data = data; Identifier = identifier; Type = type; }
        public IDictionary<string, object> Data { get; }
        public string Identifier { get; }
        public NotificationCategoryType Type { get; }
    }

    /// <summary>
    /// Unlike the plugin's interface, this one has no OnTokenRefresh event and no
    /// RegisterForPushNotifications call for registering later.
    /// </summary>
    public interface IFirebasePushNotification
    {
        string Token { get; }
        string[] SubscribedTopics { get; }
        void Subscribe(string topic);
        void Unsubscribe(string topic);
        event FirebasePushNotificationDataEventHandler OnNotificationReceived;
        event FirebasePushNotificationResponseEventHandler OnNotificationOpened;
        event FirebasePushNotificationResponseEventHandler OnNotificationAction;
        event FirebasePushNotificationDataEventHandler OnNotificationDeleted;
    }

    public static class CrossFirebasePushNotification
    {
        public static IFirebasePushNotification Current => FirebasePushNotificationManager.Instance;
    }

    public class FirebasePushNotificationManager : IFirebasePushNotification
    {
        internal const string ActionIdentifierKey = "action_identifier", ActionNotificationIdKey = "action_notification_id", ActionNotificationTagKey = "action_notification_tag";
        internal const string ActionBroadcast = "plugin.firebasepushnotification.ACTION", DeletedBroadcast = "plugin.firebasepushnotification.DELETED";
        const string Tag = "FirebasePushNotification";
        internal static readonly FirebasePushNotificationManager Instance = new FirebasePushNotificationManager();
        static readonly Regex TopicFormat = new Regex("^[a-zA-Z0-9-_.~%]{1,900}$");

        // Process state (a new Application started by the Device is a new process).
        static object process;
        static Context context;
        static NotificationUserCategory[] categories = new NotificationUserCategory[0];
        static readonly List<string> topics = new List<string>();
        static string token;
        static int resets;
        static FirebasePushNotificationResponseEventArgs delayed;
        static FirebasePushNotificationDataEventHandler onReceived, onDeleted;
        static FirebasePushNotificationResponseEventHandler onOpened, onAction;

        public static string DefaultNotificationChannelId { get; set; } = "FirebasePushNotificationChannel";
        public static string DefaultNotificationChannelName { get; set; } = "General";
        public static Type DefaultNotificationActivityType { get; set; }

        public string Token => token;
        public string[] SubscribedTopics { get { lock (topics) return topics.ToArray(); } }

        public event FirebasePushNotificationDataEventHandler OnNotificationReceived { add => onReceived += value; remove => onReceived -= value; }
        public event FirebasePushNotificationDataEventHandler OnNotificationDeleted { add => onDeleted += value; remove => onDeleted -= value; }
        // A tap processed before anyone listened is delivered to the first listener (enableDelayedResponse).
        public event FirebasePushNotificationResponseEventHandler OnNotificationOpened
        {
            add { bool first = onOpened == null; onOpened += value; if (first && delayed != null && string.IsNullOrEmpty(delayed.Identifier)) { var d = delayed; delayed = null; onOpened(Instance, d); } }
            remove => onOpened -= value;
        }
        public event FirebasePushNotificationResponseEventHandler OnNotificationAction
        {
            add { bool first = onAction == null; onAction += value; if (first && delayed != null && !string.IsNullOrEmpty(delayed.Identifier)) { var d = delayed; delayed = null; onAction(Instance, d); } }
            remove => onAction -= value;
        }

        public static void Initialize(Context context, NotificationUserCategory[] notificationCategories, bool resetToken, bool createDefaultNotificationChannel = true, bool autoRegistration = true)
        {
            if (process != AndroidSystem.Application)
            {
                process = AndroidSystem.Application;
                // A new process forgets the listeners, the token and the topics, whereas the
                // plugin keeps its token and topics in shared preferences across restarts.
                onReceived = onDeleted = null; onOpened = onAction = null; delayed = null; token = null;
                lock (topics) topics.Clear();
                DefaultNotificationActivityType = null;
            }
            FirebasePushNotificationManager.context = context;
            if ((int)Build.VERSION.SdkInt >= 26 && createDefaultNotificationChannel)
                ((NotificationManager)context.GetSystemService(Context.NotificationService))
                    .CreateNotificationChannel(new NotificationChannel(DefaultNotificationChannelId, DefaultNotificationChannelName, NotificationImportance.Default));
            categories = notificationCategories ?? new NotificationUserCategory[0];
            var filter = new IntentFilter(ActionBroadcast);
            filter.AddAction(DeletedBroadcast);
            context.RegisterReceiver(new Receiver(), filter);
            if (resetToken) { resets++; token = null; }
            // With autoRegistration false the token stays null until Initialize runs again with it
            // true, since nothing else here sets it.
            if (autoRegistration) token ??= MakeToken();
            Logcat.Write(Tag, "initialised: categories [" + string.Join(", ", categories.Select(c => c.Category + "(" + string.Join("/", c.Actions.Select(a => a.Id)) + ")"))
                + "], channel " + DefaultNotificationChannelId + ", token " + (token ?? "(not registered)"));
        }

        // The FCM registration token of this install: from the package, the device and the resets.
        static string MakeToken()
        {
            byte[] H(string s) => SHA256.HashData(Encoding.UTF8.GetBytes(s));
            string B(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            // Derived locally with no server call, so the same package, form factor and reset
            // count always give the same token; real tokens come from FCM.
            var id = H(AndroidSystem.PackageName + "|" + (AndroidSystem.IsTablet ? "tablet" : "phone") + "|" + resets);
            return B(id).Substring(0, 11) + ":APA91b" + B(H(B(id))) + B(H("fcm" + B(id)));
        }

        public static void ProcessIntent(Activity activity, Intent intent, bool enableDelayedResponse = true)
        {
            DefaultNotificationActivityType = activity.GetType();
            var extras = intent?.Extras;
            if (extras == null || extras.Size() == 0) return;
            var data = Data(extras);
            int id = extras.GetInt(ActionNotificationIdKey, -1);
            if (id != -1) ((NotificationManager)activity.GetSystemService(Context.NotificationService)).Cancel(id);
            var response = new FirebasePushNotificationResponseEventArgs(data, extras.GetString(ActionIdentifierKey, ""));
            bool action = response.Identifier != "";
            var handler = action ? onAction : onOpened;
            Logcat.Write(Tag, "notification " + (action ? "action '" + response.Identifier + "'" : "opened") + " " + Show(data) + (handler == null ? (enableDelayedResponse ? ": kept for the first listener" : ": nobody listens") : ""));
            if (handler != null) handler(Instance, response);
            else if (enableDelayedResponse) delayed = response;
        }

        public void Subscribe(string topic)
        {
            if (topic == null || !TopicFormat.IsMatch(topic))
                throw new Java.Lang.IllegalArgumentException("Invalid topic name: " + topic + " does not match the allowed format [a-zA-Z0-9-_.~%]{1,900}.");
            lock (topics) { if (topics.Contains(topic)) return; topics.Add(topic); }
            Logcat.Write(Tag, "subscribed to topic '" + topic + "'; topics: " + string.Join(", ", SubscribedTopics));
        }

        public void Unsubscribe(string topic)
        {
            lock (topics) if (!topics.Remove(topic)) return;
            Logcat.Write(Tag, "unsubscribed from topic '" + topic + "'; topics: " + string.Join(", ", SubscribedTopics));
        }

        // ---- a message arrives (FCM's service thread): the event, then the default handler's notification ----
        internal static void Received(IDictionary<string, string> message)
        {
            var data = message.ToDictionary(kv => kv.Key, kv => (object)kv.Value);
            Logcat.Write(Tag, "message received " + Show(data));
            onReceived?.Invoke(Instance, new FirebasePushNotificationDataEventArgs(data));
            var ctx = context ?? AndroidSystem.Application;
            string Get(string k) => message.TryGetValue(k, out var v) ? v : null;
            var body = Get("body") ?? Get("message");
            if (ctx == null || Get("silent") == "true" || body == null) { Logcat.Write(Tag, "data message: no notification shown"); return; }
            var (id, _) = IdOf(message);
            // Only id, title, body or message, android_channel_id and click_action or category are
            // used here; the plugin's default handler also reads keys such as priority, icon,
            // sound and color.
            var builder = new NotificationCompat.Builder(ctx, Get("android_channel_id") ?? DefaultNotificationChannelId)
                .SetSmallIcon(AndroidSystem.ResourceId("mipmap", "icon"))
                .SetContentTitle(Get("title") ?? AndroidSystem.PackageName)
                .SetContentText(body)
                .SetContentIntent(PendingIntent.GetActivity(ctx, id, TapIntent(message, null), PendingIntentFlags.UpdateCurrent));
            var category = categories.FirstOrDefault(c => c.Category == (Get("click_action") ?? Get("category")));
            foreach (var a in category?.Actions ?? new List<NotificationUserAction>())
                builder.AddAction(new NotificationCompat.Action.Builder(AndroidSystem.ResourceId("drawable", a.Icon ?? ""), a.Title,
                    a.Type == NotificationActionType.Foreground
                        ? PendingIntent.GetActivity(ctx, id, TapIntent(message, a.Id), PendingIntentFlags.UpdateCurrent)
                        : PendingIntent.GetBroadcast(ctx, id, Broadcast(ActionBroadcast, message, a.Id), PendingIntentFlags.UpdateCurrent)).Build());
            ((NotificationManager)ctx.GetSystemService(Context.NotificationService)).Notify(id, builder.Build());
        }

        static (int id, string tag) IdOf(IDictionary<string, string> m)
            => (m.TryGetValue("id", out var s) && int.TryParse(s, out var n) ? n : 0, m.TryGetValue("tag", out var t) ? t : "");

        static void Fill(Intent i, IDictionary<string, string> message, string action)
        {
            foreach (var kv in message) i.PutExtra(kv.Key, kv.Value);
            var (id, tag) = IdOf(message);
            i.PutExtra(ActionNotificationIdKey, id);
            i.PutExtra(ActionNotificationTagKey, tag);
            if (action != null) i.PutExtra(ActionIdentifierKey, action);
        }

        // What a tap on the notification (or on one of its foreground action buttons) starts.
        internal static Intent TapIntent(IDictionary<string, string> message, string action)
        {
            var app = context ?? AndroidSystem.Application;
            var i = DefaultNotificationActivityType != null && app != null ? new Intent(app, DefaultNotificationActivityType)
                : app?.PackageManager.GetLaunchIntentForPackage(app.PackageName) ?? new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher);
            i.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            Fill(i, message, action);
            return i;
        }

        internal static Intent Broadcast(string kind, IDictionary<string, string> message, string action)
        {
            var i = new Intent(kind);
            Fill(i, message, action);
            return i;
        }

        internal static void Dismissed(IDictionary<string, string> message)
        {
            var (id, _) = IdOf(message);
            var ctx = context ?? AndroidSystem.Application;
            ((NotificationManager)ctx?.GetSystemService(Context.NotificationService))?.Cancel(id);
            AndroidSystem.Broadcast(Broadcast(DeletedBroadcast, message, null));
        }

        static Dictionary<string, object> Data(Bundle b)
        {
            var d = new Dictionary<string, object>();
            foreach (var k in b.KeySet())
            {
                // Only string and int extras are kept (an int equal to int.MinValue counts as
                // absent), while the plugin keeps every non-null extra as text.
                var v = b.GetString(k) ?? (b.GetInt(k, int.MinValue) is int n && n != int.MinValue ? n.ToString() : null);
                if (v != null) d[k] = v;
            }
            return d;
        }

        static string Show(IDictionary<string, object> d) => "{" + string.Join(", ", d.Select(kv => kv.Key + "=" + kv.Value)) + "}";

        // The plugin's action and deleted receivers.
        sealed class Receiver : BroadcastReceiver
        {
            public override void OnReceive(Context c, Intent intent)
            {
                var extras = intent.Extras ?? new Bundle();
                var data = Data(extras);
                if (intent.Action == DeletedBroadcast)
                {
                    Logcat.Write(Tag, "notification deleted " + Show(data));
                    onDeleted?.Invoke(Instance, new FirebasePushNotificationDataEventArgs(data));
                    return;
                }
                var id = extras.GetString(ActionIdentifierKey, "");
                Logcat.Write(Tag, "notification action '" + id + "' " + Show(data));
                onAction?.Invoke(Instance, new FirebasePushNotificationResponseEventArgs(data, id));
                ((NotificationManager)c.GetSystemService(Context.NotificationService)).Cancel(extras.GetInt(ActionNotificationIdKey, 0));
            }
        }
    }
}

namespace Stubs
{
    // The Device's push commands: a message arrives, the user taps its notification (or an action), or swipes it away.
    public static class Push
    {
        public static void Receive(IDictionary<string, string> data) => Plugin.FirebasePushNotification.FirebasePushNotificationManager.Received(data);
        public static Intent TapIntent(IDictionary<string, string> data, string action = null) => Plugin.FirebasePushNotification.FirebasePushNotificationManager.TapIntent(data, action);
        public static void Dismiss(IDictionary<string, string> data) => Plugin.FirebasePushNotification.FirebasePushNotificationManager.Dismissed(data);
    }
}
