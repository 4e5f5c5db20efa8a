// Stand-ins for the Forms plugins' Android init calls: FFImageLoading.Forms.Platform.CachedImageRenderer,
// ImageCircle.Forms.Plugin.Droid.ImageCircleRenderer, LabelHtml.Forms.Plugin.Droid.HtmlLabelRenderer,
// PanCardView.Droid.CardsViewRenderer (each only records that it was initialised).
using Stubs.Os;

namespace FFImageLoading.Forms.Platform
{
    public class CachedImageRenderer
    {
        /// <summary>
        /// Only logs. The real call also readies the library's renderer.
        /// </summary>
        public static void Init(bool? enableFastRenderer) => Logcat.Write("FFImageLoading", "initialised (fast renderer: " + (enableFastRenderer?.ToString() ?? "default") + ")");
    }
}

namespace ImageCircle.Forms.Plugin.Droid
{
    public class ImageCircleRenderer
    {
        public static void Init() => Logcat.Write("ImageCircle", "initialised");
    }
}

namespace LabelHtml.Forms.Plugin.Droid
{
    public class HtmlLabelRenderer
    {
        public static void Initialize() => Logcat.Write("LabelHtml", "initialised");
    }
}

namespace PanCardView.Droid
{
    public class CardsViewRenderer
    {
        public static void Preserve() => Logcat.Write("PanCardView", "initialised");
    }
}
