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
            _customAutoScroll = e.NewElement as CustomAutoScroll;
            if (_customAutoScroll != null)
            {
                // The handler is added on every element change and never removed from the old
                // element.
                e.NewElement.PropertyChanged += OnElementPropertyChanged;
            }
        }

        protected void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change disables the content view, so touches inside the content are
            // blocked.
            if (this.ChildCount > 0)
            {
                GetChildAt(0).HorizontalScrollBarEnabled = false;
                GetChildAt(0).VerticalScrollBarEnabled = false;
                GetChildAt(0).Enabled = false;
            }
        }
    }
}
