/*
 * Registers a ListView renderer for Android that hands the Android context to the stock
 * ListViewRenderer and adds no behavior of its own.
 */
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using News.Droid.Renderers;

[assembly: ExportRenderer(typeof(ListView), typeof(ExtendedListViewRenderer))]
namespace News.Droid.Renderers
{
    public class ExtendedListViewRenderer : ListViewRenderer
    {
        public ExtendedListViewRenderer(Context context) : base(context)
        {
        }


    }
}
