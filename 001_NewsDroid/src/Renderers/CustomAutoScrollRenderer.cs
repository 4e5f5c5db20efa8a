/*
 * Android renderer for CustomAutoScroll that turns off the scroll bars and input of its native
 * content. Whenever any property of the element changes, the handler hides both scroll bars of the
 * first native child and disables it. The handler is moved from the old element to the new one
 * when the element is swapped.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Content;
using News.Controls;

[assembly: Xamarin.Forms.ExportRenderer(typeof(News.Controls.CustomAutoScroll), typeof(News.Droid.Renderers.CustomAutoScrollRenderer))]
namespace News.Droid.Renderers
{
    public class CustomAutoScrollRenderer : ScrollViewRenderer
    {
        CustomAutoScroll _customAutoScroll;

        public CustomAutoScrollRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(VisualElementChangedEventArgs e)
        {
            base.OnElementChanged(e);
            // Unhooking keeps a replaced element from still calling into this renderer.
            if (e.OldElement != null)
            {
                e.OldElement.PropertyChanged -= OnElementPropertyChanged;
            }
            _customAutoScroll = e.NewElement as CustomAutoScroll;
            if (_customAutoScroll != null)
            {
                // The handler moves from the old element to the new one on every element change.
                e.NewElement.PropertyChanged += OnElementPropertyChanged;
            }
        }

        protected void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Does nothing until the native child exists; the settings are applied again on every
            // later property change.
            if (this.ChildCount > 0)
            {
                GetChildAt(0).HorizontalScrollBarEnabled = false;
                GetChildAt(0).VerticalScrollBarEnabled = false;
                GetChildAt(0).Enabled = false;
            }
        }
    }
}
