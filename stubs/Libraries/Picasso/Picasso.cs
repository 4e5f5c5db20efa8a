// Stand-in for Square.Picasso (Square.Picasso binding): requests are checked as the real builder does; the image
// is not downloaded: the target view gets a drawable standing for the URL, on the main thread.
using Android.Graphics.Drawables;
using Android.Widget;
using Stubs.Os;

namespace Square.Picasso
{
    public class Picasso : Java.Lang.Object
    {
        static readonly Picasso instance = new Picasso();
        Picasso() { }
        public static Picasso Get() => instance;

        public virtual RequestCreator Load(string path)
        {
            if (path != null && path.Trim().Length == 0) throw new Java.Lang.IllegalArgumentException("Path must not be empty.");
            return new RequestCreator(path);
        }
    }

    public class RequestCreator : Java.Lang.Object
    {
        readonly string url;
        internal RequestCreator(string url) { this.url = url; }

        public virtual void Into(ImageView target)
        {
            if (target == null) throw new Java.Lang.IllegalArgumentException("Target must not be null.");
            var name = target.Id > 0 ? AndroidSystem.ResourceName(target.Id) : "ImageView";
            if (url == null) { target.SetImageDrawable(null); Logcat.Write("Picasso", "no image for " + name); return; }
            Logcat.Write("Picasso", "load " + url + " into " + name);
            MainThread.Post(() => target.SetImageDrawable(new UrlDrawable(url)));
        }

        sealed class UrlDrawable : Drawable
        {
            readonly string url;
            public UrlDrawable(string url) { this.url = url; }
            public override string ToString() => url;
        }
    }
}
