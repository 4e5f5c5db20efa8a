// Stand-in for AndroidX.Core (Xamarin.AndroidX.Core): NotificationCompat, ContextCompat, NestedScrollView.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Stubs.Os;

namespace AndroidX.Core.App
{
    public class NotificationCompat : Java.Lang.Object
    {
        public class Action : Java.Lang.Object
        {
            public Action(int icon, string title, PendingIntent intent) { Icon = icon; Title = title; ActionIntent = intent; }
            public virtual int Icon { get; }
            public virtual string Title { get; }
            public virtual PendingIntent ActionIntent { get; }

            public sealed class Builder : Java.Lang.Object
            {
                readonly int icon; readonly string title; readonly PendingIntent intent;
                public Builder(int icon, string title, PendingIntent intent) { this.icon = icon; this.title = title; this.intent = intent; }
                public Action Build() => new Action(icon, title, intent);
            }
        }

        public abstract class Style : Java.Lang.Object
        {
            protected Style() { }
            // The framework style this compat style becomes on a phone that has it.
            internal abstract Notification.Style ToPlatform();
        }

        // Builds the framework Notification the way NotificationCompatBuilder does on API 21+.
        public class Builder : Java.Lang.Object
        {
            readonly Notification.Builder b;
            readonly List<Action> actions = new List<Action>();
            public Builder(Context context, string channelId) { b = new Notification.Builder(context, channelId); }
            public virtual Builder AddAction(Action action) { if (action != null) actions.Add(action); return this; }
            public virtual Builder SetChannelId(string channelId) { b.SetChannelId(channelId); return this; }
            public virtual Builder SetColor(int argb) { b.SetColor(argb); return this; }
            public virtual Builder SetColorized(bool colorize) { b.SetColorized(colorize); return this; }
            public virtual Builder SetContentIntent(PendingIntent intent) { b.SetContentIntent(intent); return this; }
            public virtual Builder SetContentText(string text) { b.SetContentText(text); return this; }
            public virtual Builder SetContentTitle(string title) { b.SetContentTitle(title); return this; }
            public virtual Builder SetLargeIcon(Bitmap icon) { b.SetLargeIcon(icon); return this; }
            public virtual Builder SetOngoing(bool ongoing) { b.SetOngoing(ongoing); return this; }
            public virtual Builder SetShowWhen(bool show) { b.SetShowWhen(show); return this; }
            public virtual Builder SetSmallIcon(int icon) { b.SetSmallIcon(icon); return this; }
            public virtual Builder SetStyle(Style style) { b.SetStyle(style?.ToPlatform()); return this; }
            public virtual Builder SetWhen(long when) { b.SetWhen(when); return this; }
            public virtual Notification Build()
            {
                foreach (var a in actions) b.AddAction(new Notification.Action(a.Icon, a.Title, a.ActionIntent));
                actions.Clear();
                return b.Build();
            }
        }
    }
}

namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        /// <summary>
        /// The result only carries the resource name and draws nothing, unlike AndroidX, which
        /// loads the resource's image. As in AndroidX, an unknown id throws
        /// Resources.NotFoundException; here that is when the looked-up name starts with "0x".
        /// </summary>
        public static Drawable GetDrawable(Context context, int id)
        {
            var name = AndroidSystem.ResourceName(id, withKind: true);
            if (name.StartsWith("0x")) throw new global::Android.Content.Res.Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
            return new ResourceDrawable(name);
        }

        // A drawable loaded from the app's resources: shows as "@drawable/name".
        sealed class ResourceDrawable : Drawable
        {
            readonly string name;
            public ResourceDrawable(string name) { this.name = name; }
            public override string ToString() => "@" + name;
        }
    }
}

namespace AndroidX.Core.Widget
{
    public class NestedScrollView : global::Android.Widget.FrameLayout
    {
        public NestedScrollView(Context context) : base(context) { }
        protected NestedScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
