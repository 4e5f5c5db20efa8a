/*
 * Replaces the renderer for every Xamarin.Forms ImageButton in the app, so each native button gets
 * a transparent background when an element is attached. A Java exception there is logged, not
 * thrown.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Content;
using Android.Graphics;
using Android.Widget;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.ImageButton), typeof(News.Droid.Renderers.CustomImageButtonRenderer))]
namespace News.Droid.Renderers
{
    public class CustomImageButtonRenderer : ImageButtonRenderer
    {
        private string TAG = "android_CustomImageButtonRenderer";

        public CustomImageButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.ImageButton> e)
        {
            base.OnElementChanged(e);
            try
            {
                // Runs after the base setup, so the transparent color is the last background
                // applied here.
                SetBackgroundColor(Android.Graphics.Color.Transparent);
            }
            catch (Java.Lang.Exception ex)
            {
                App.ExceptionDescription(TAG, "OnElementChanged",ex);
            }
        }
    }
}
