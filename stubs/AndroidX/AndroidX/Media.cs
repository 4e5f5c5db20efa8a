// Stand-in for AndroidX.Media.App (Xamarin.AndroidX.Media): the compat MediaStyle.
using Android.App;

namespace AndroidX.Media.App
{
    public class NotificationCompat : Java.Lang.Object
    {
        public class MediaStyle : global::AndroidX.Core.App.NotificationCompat.Style
        {
            int[] compact;
            public MediaStyle() { }
            public virtual MediaStyle SetShowActionsInCompactView(params int[] actions) { compact = actions; return this; }
            internal override Notification.Style ToPlatform()
            {
                var s = new Notification.MediaStyle();
                if (compact != null) s.SetShowActionsInCompactView(compact);
                return s;
            }
        }
    }
}
