/*
 * Defines Forms-side controls whose platform renderers do the real work. Shared code drives the
 * web and video views by setting bindable properties, which the renderers observe, and by
 * assigning ICommand slots, which the renderers invoke. A property change is only raised when the
 * value differs, so flags used as triggers are flipped or set to a new value. The ticker starts a
 * single repeating timer on its first real size. On each tick it moves right by a fixed step and
 * wraps back to the start.
 */
using System;
using System.Windows.Input;
using News.Models;
using Xamarin.Forms;

namespace News.Controls
{
    // A web view showing either article HTML (HTMLStringSource / ExtendedSource) or a plain URL (ExtendedUrl).
    // The platform renderer watches the bindable properties and runs the commands.
    public class ExtendedWebView : WebView
    {
        /// <summary>
        /// Each flag defaults to false. Setting a bindable property to the value it already holds
        /// raises no change, so a trigger must be toggled; ViewNavigationService.OrientationChanged
        /// does this.
        /// </summary>
        public static readonly BindableProperty IsStopLoadingProperty = BindableProperty.Create(nameof(IsStopLoading), typeof(bool), typeof(ExtendedWebView), false);
        public static readonly BindableProperty IsAllVideosResetProperty = BindableProperty.Create(nameof(IsAllVideosReset), typeof(bool), typeof(ExtendedWebView), false);
        public static readonly BindableProperty IsOrientationChangedProperty = BindableProperty.Create(nameof(IsOrientationChanged), typeof(bool), typeof(ExtendedWebView), false);
        public static readonly BindableProperty IsRefreshCommandProperty = BindableProperty.Create(nameof(IsRefreshCommand), typeof(bool), typeof(ExtendedWebView), false);
        /// <summary>
        /// The default is written as 16.0 because BindableProperty.Create rejects a default whose
        /// type differs from the declared double.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(ExtendedWebView), 16.0);
        /// <summary>
        /// This is a plain backing field rather than a bindable property, so ExtendedUrl raises its
        /// change notification by hand.
        /// </summary>
        string _url;

        public bool IsStopLoading { get => (bool)GetValue(IsStopLoadingProperty); set => SetValue(IsStopLoadingProperty, value); }
        public bool IsAllVideosReset { get => (bool)GetValue(IsAllVideosResetProperty); set => SetValue(IsAllVideosResetProperty, value); }
        // Toggle after a rotation.
        public bool IsOrientationChanged { get => (bool)GetValue(IsOrientationChangedProperty); set => SetValue(IsOrientationChangedProperty, value); }
        // Toggle to reload.
        public bool IsRefreshCommand { get => (bool)GetValue(IsRefreshCommandProperty); set => SetValue(IsRefreshCommandProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }

        /// <summary>
        /// These are plain CLR properties, so bindings can't target them and callers assign them
        /// directly.
        /// </summary>
        public ICommand EnterFullScreenCommand { get; set; }
        public ICommand ExitFullScreenCommand { get; set; }
        public ICommand HideAdCommand { get; set; }
        public ICommand ShowAdCommand { get; set; }
        public ICommand SizeAdCommand { get; set; }
        public ICommand NavigatingCommand { get; set; }
        public ICommand NavigatedCommand { get; set; }
        public ICommand OutbrainRedirectCommand { get; set; }

        /// <summary>
        /// These plain properties raise no change when reassigned, so the renderer only sees the
        /// value present when it reads them.
        /// </summary>
        public HtmlWebViewSource ExtendedSource { get; set; }
        public string HTMLStringSource { get; set; } = "";
        public Article Article { get; set; }

        // The URL browsed in plain-URL mode; setting a non-empty one loads it.
        public string ExtendedUrl
        {
            get => _url;
            set
            {
                // The value is stored and notified first. Source is replaced only for a non-empty
                // URL, so null or "" leaves the current page showing.
                _url = value;
                OnPropertyChanged(nameof(ExtendedUrl));
                if (!string.IsNullOrEmpty(value)) Source = new UrlWebViewSource { Url = value };
            }
        }
    }

    // A web view whose height follows its content (set by the platform renderer).
    public class AutoWebView : WebView
    {
    }

    // A YouTube player; the renderer loads VideoId and plays, pauses or stops on property changes.
    public class CustomVideoView : View
    {
        public static readonly BindableProperty VideoIdProperty = BindableProperty.Create(nameof(VideoId), typeof(string), typeof(CustomVideoView));
        /// <summary>
        /// Play, Pause and Stop only signal on a change. For example, a second Stop = true while
        /// Stop is still true is not seen.
        /// </summary>
        public static readonly BindableProperty PlayProperty = BindableProperty.Create(nameof(Play), typeof(bool), typeof(CustomVideoView), false);
        public static readonly BindableProperty PauseProperty = BindableProperty.Create(nameof(Pause), typeof(bool), typeof(CustomVideoView), false);
        public static readonly BindableProperty StopProperty = BindableProperty.Create(nameof(Stop), typeof(bool), typeof(CustomVideoView), false);

        public string VideoId { get => (string)GetValue(VideoIdProperty); set => SetValue(VideoIdProperty, value); }
        public bool Play { get => (bool)GetValue(PlayProperty); set => SetValue(PlayProperty, value); }
        public bool Pause { get => (bool)GetValue(PauseProperty); set => SetValue(PauseProperty, value); }
        public bool Stop { get => (bool)GetValue(StopProperty); set => SetValue(StopProperty, value); }
        public ICommand EnterFullScreenCommand { get; set; }
        public ICommand ExitFullScreenCommand { get; set; }

        // Asks the renderer to (re)load the current VideoId.
        internal void Load() => OnPropertyChanged(nameof(VideoId));
    }

    // A ticker: scrolls its content sideways on a timer; the renderer blocks touches.
    public class CustomAutoScroll : ScrollView
    {
        /// <summary>
        /// The ticker advances 40 units every 3 seconds.
        /// </summary>
        const double Step = 40;
        /// <summary>
        /// This makes OnSizeAllocated start only one timer per instance. The callback always
        /// returns true, so the timer repeats without end.
        /// </summary>
        bool _started;

        public CustomAutoScroll() => Orientation = ScrollOrientation.Horizontal;

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Layout can report a zero or negative width before measuring, so the timer waits for
            // a real width.
            if (_started || width <= 0) return;
            _started = true;
            Device.StartTimer(TimeSpan.FromSeconds(3), () =>
            {
                // For example, with content 1000 wide and a view 360 wide, max is 640. Content
                // narrower than the view gives 0, so x stays 0.
                var max = Math.Max(0, ContentSize.Width - Width);
                // Tracing that example, 600+40 is 640, which is not above max, so x is 640. The
                // next tick gives 680 > 640, so x wraps to 0.
                var x = ScrollX + Step > max ? 0 : ScrollX + Step;
                // The scroll task is discarded, so the timer doesn't wait for the animation to
                // finish.
                _ = ScrollToAsync(x, 0, true);
                return true;
            });
        }
    }

    public class CustomProgressBar : ProgressBar
    {
    }
}
