/*
 * Tints the native progress bar of a CustomProgressBar with its ProgressColor when the element is
 * attached.
 */
using News.Controls;
using Android.Content;
using Android.Graphics;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;

[assembly: Xamarin.Forms.ExportRenderer(typeof(News.Controls.CustomProgressBar), typeof(News.Droid.Renderers.CustomProgressBarRenderer))]
namespace News.Droid.Renderers
{
    public class CustomProgressBarRenderer : ProgressBarRenderer
    {
        CustomProgressBar _customProgressBar;

        public CustomProgressBarRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ProgressBar> e)
        {
            base.OnElementChanged(e);

            _customProgressBar = e.NewElement as CustomProgressBar;

            if (_customProgressBar != null)
            {
                // SrcIn keeps the drawable's shape and takes the tint's color; the color is read
                // only here, so later ProgressColor changes are not applied.
                Control.ProgressDrawable.SetColorFilter(_customProgressBar.ProgressColor.ToAndroid(), PorterDuff.Mode.SrcIn);
            }
        }
    }
}
