/*
 * Shows a CustomVideoView as an Android WebView that loads a YouTube iframe page built by
 * App.VideoService and drives it through script calls. Element property changes come in through
 * OnElementPropertyChanged, which turns VideoId, Play, Pause, IsVisible and Stop into loading the
 * page or calling its play, pause or stop functions. Events go back through four bridge objects
 * registered as JavaScript interfaces. Through these the page reports playing, stopped, ready and
 * fullscreen: the bridges update the playing flag, stop the app's audio stream, issue the first
 * play or pause, or reload at a given time. Fullscreen requests from the chrome client go to the
 * element's commands.
 */
using Android.Content;
using Android.Webkit;
using News.Controls;
using Plugin.FirebasePushNotification;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(News.Controls.CustomVideoView), typeof(News.Droid.Renderers.CustomYouTubeViewRenderer))]
namespace News.Droid.Renderers
{
    /// <summary>
    /// Each renderer keeps its own web view, and its script bridges act on that renderer; only the
    /// playing flag is shared by all video views.
    /// </summary>
    public class CustomYouTubeViewRenderer : ViewRenderer<CustomVideoView, Android.Webkit.WebView>
    {
        private static string _pageName = "android_CustomYouTubeViewRenderer";
        private Android.Webkit.WebView _webView;
        /// <summary>
        /// Static so that the nested bridges without a renderer reference can write it.
        /// </summary>
        private static bool _isPlaying = false;
        /// <summary>
        /// Set to this in OnElementChanged; the other members read the element and control through
        /// it.
        /// </summary>
        private CustomYouTubeViewRenderer _renderer;

        public class JSVideoPlaying : Java.Lang.Object
        {
            Context context;

            public JSVideoPlaying(Context context)
            {
                this.context = context;
            }

            /// <summary>
            /// The page calls this as JavascriptVideoPlaying.videoPlaying(). Bridge calls arrive
            /// off the main thread, and this one does not switch to the main thread before stopping
            /// the audio stream.
            /// </summary>
            [JavascriptInterface]
            [Java.Interop.Export("videoPlaying")]
            public void Run()
            {
                try
                {
                    _isPlaying = true;

                    // Block other audio stream when video playing
                    App.StopAudioStream();
                }
                catch (Java.Lang.Exception e)
                {
                    App.ExceptionDescription(_pageName, "JSVideoPlaying", e);
                }
            }
        }

        public class JSVideoStopped : Java.Lang.Object
        {
            Context context;

            public JSVideoStopped(Context context)
            {
                this.context = context;
            }

            [JavascriptInterface]
            [Java.Interop.Export("videoStopped")]
            public void Run()
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _isPlaying = false;
                    });
                }
                catch (Java.Lang.Exception e)
                {
                    App.ExceptionDescription(_pageName, "JSVideoStopped", e);
                }
            }
        }

        /// <summary>
        /// Holds the renderer so the ready signal can send the first play or pause command.
        /// </summary>
        public class JSVideoReady : Java.Lang.Object
        {
            Context context;
            CustomYouTubeViewRenderer _renderer;

            public JSVideoReady(Context context, CustomYouTubeViewRenderer renderer)
            {
                this.context = context;
                _renderer = renderer;
            }

            [JavascriptInterface]
            [Java.Interop.Export("videoReady")]
            public void Run()
            {
                try
                {
                    // Switches to the main thread because the element and the WebView are touched
                    // there.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // A signal that arrives after the view was closed is ignored.
                        if (_renderer.Element == null)
                        {
                            return;
                        }
                        // The element's visibility and Stop flag at ready time decide whether the
                        // new player starts.
                        if (_renderer.Element.IsVisible && !_renderer.Element.Stop)
                        {
                            _renderer.PlayVideo();
                        }
                        else
                        {
                            _renderer.PauseVideo();
                        }
                    });
                }
                catch (Java.Lang.Exception e)
                {
                    App.ExceptionDescription(_pageName, "JSVideoReady", e);
                }
            }
        }

        public class JSVideoFullscreen : Java.Lang.Object
        {
            Context context;
            CustomYouTubeViewRenderer _renderer;

            public JSVideoFullscreen(Context context, CustomYouTubeViewRenderer renderer)
            {
                this.context = context;
                _renderer = renderer;
            }

            [JavascriptInterface]
            [Java.Interop.Export("videoFullscreen")]
            public void Run(String data)
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // The data is split on '/', so "abc/42.5" reloads abc at time 42.5. This
                        // parsing runs later on the main thread, outside this try block.
                        var dataParts = data.Split('/');
                        string videoId = dataParts[0];
                        double time = Java.Lang.Double.ParseDouble(dataParts[1]);
                        _renderer.LoadVideo(videoId, time);
                    });
                }
                catch (Java.Lang.Exception e)
                {
                    App.ExceptionDescription(_pageName, "JSVideoFullscreen", e);
                }
            }
        }

        public class JavascriptResult : Java.Lang.Object, IValueCallback
        {
            TaskCompletionSource<string> source;

            public Task<string> JsResult => source.Task;

            public JavascriptResult()
            {
                source = new TaskCompletionSource<string>();
            }

            public void OnReceiveValue(Java.Lang.Object result)
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                    });
                }
                catch (Java.Lang.Exception e)
                {
                    source.SetException(e);

                    App.ExceptionDescription(_pageName, "JavascriptResult", e);
                }
            }
        }

        public CustomYouTubeViewRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            try
            {
                // Cases match property names as plain strings.
                switch (e.PropertyName)
                {
                    case "VideoId":
                        // Loads from time 0; when the new page reports ready, JSVideoReady decides
                        // whether it plays.
                        LoadVideo(_renderer.Element.VideoId);
                        break;

                    case "Play":
                        // Plays only when Play is set and Pause is not; otherwise pauses.
                        if (_renderer.Element.Play && !_renderer.Element.Pause)
                        {
                            PlayVideo();
                        }
                        else if (!_renderer.Element.Play || _renderer.Element.Pause)
                        {
                            PauseVideo();
                        }
                        break;

                    case "Pause":
                        // Example: setting Pause to false plays even when Play is false, unlike
                        // the Play case.
                        if (_renderer.Element.Pause)
                        {
                            PauseVideo();
                        }
                        else
                        {
                            PlayVideo();
                        }
                        break;

                    case "IsVisible":
                        // Becoming visible starts nothing here; only hiding stops the video.
                        if (!_renderer.Element.IsVisible)
                        {
                            StopVideo();
                        }
                        break;

                    case "Stop":
                        // Any change to Stop pauses, whether it became true or false.
                        PauseVideo();
                        break;
                }
            }
            catch (Java.Lang.Exception ex)
            {
                App.ExceptionDescription(_pageName, "OnElementPropertyChanged", ex);
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<CustomVideoView> e)
        {
            base.OnElementChanged(e);
            try
            {
                // Assigned before the Control check, which reads it.
                _renderer = this;
                // The WebView is created once per renderer; on an element swap, the existing
                // control and its bridges are kept.
                if (_renderer.Control == null)
                {
                    // Instantiate the native control and assign it to the Control property with
                    // the SetNativeControl method                
                    _webView = new Android.Webkit.WebView(_renderer.Context);
                    // Lets script calls such as invokePlayVideo start media without a user
                    // gesture.
                    _webView.Settings.MediaPlaybackRequiresUserGesture = false;
                    // Required for the iframe page and for every EvaluateJavascript call below.
                    _webView.Settings.JavaScriptEnabled = true;
                    FullScreenEnabledWebChromeClient webChromeClient = new FullScreenEnabledWebChromeClient();
                    webChromeClient.EnterFullscreenRequested += OnEnterFullscreenRequested;
                    webChromeClient.ExitFullscreenRequested += OnExitFullscreenRequested;
                    _webView.SetWebChromeClient(webChromeClient);
                    // The page reaches each bridge by this global name, for example
                    // JavascriptVideoReady.videoReady().
                    _webView.AddJavascriptInterface(new JSVideoPlaying(_renderer.Context), "JavascriptVideoPlaying");
                    _webView.AddJavascriptInterface(new JSVideoStopped(_renderer.Context), "JavascriptVideoStopped");
                    _webView.AddJavascriptInterface(new JSVideoReady(_renderer.Context, this), "JavascriptVideoReady");
                    _webView.AddJavascriptInterface(new JSVideoFullscreen(_renderer.Context, this), "JavascriptFullscreen");

                    // Makes the WebView the renderer's Control, which LoadVideo reads.
                    _renderer.SetNativeControl(_webView);
                }
            }
            catch (Java.Lang.Exception ex)
            {
                App.ExceptionDescription(_pageName, "OnElementChanged", ex);
            }
        }

        private void OnEnterFullscreenRequested(object sender, EnterFullScreenRequestedEventArgs eventArgs)
        {
            try
            {
                if (_renderer.Element.EnterFullScreenCommand != null && _renderer.Element.EnterFullScreenCommand.CanExecute(null))
                {
                    // The native fullscreen view is wrapped as a Forms view and passed to Execute,
                    // while CanExecute is checked with null.
                    _renderer.Element.EnterFullScreenCommand.Execute(eventArgs.View.ToView());
                }
            }
            catch (Java.Lang.Exception e)
            {
                App.ExceptionDescription(_pageName, "OnEnterFullscreenRequested", e);
            }
        }
        private void OnExitFullscreenRequested(object sender, EventArgs eventArgs)
        {
            try
            {
                if (_renderer.Element.ExitFullScreenCommand != null && _renderer.Element.ExitFullScreenCommand.CanExecute(null))
                {
                    _renderer.Element.ExitFullScreenCommand.Execute(null);
                }
            }
            catch (Java.Lang.Exception e)
            {
                App.ExceptionDescription(_pageName, "OnExitFullscreenRequested", e);
            }
        }

        public void LoadVideo(string videoId, double time = 0)
        {
            try
            {
                // The site domain is the base URL, so the generated page loads with that origin
                // instead of a blank one.
                _renderer.Control.LoadDataWithBaseURL(
                        Data.Constants.NewsWebsiteDomain,
                        App.VideoService.GetYouTubeIFrame(videoId, false, time).Html,
                        "text/html",
                        "UTF-8",
                        null
                    );
            }
            catch (Java.Lang.Exception e)
            {
                App.ExceptionDescription(_pageName, "LoadVideo", e);
            }
        }

        public void PlayVideo()
        {
            try
            {
                _isPlaying = true;
                // The flag is set at once; the script runs asynchronously and its outcome does not
                // change the flag.
                _webView.EvaluateJavascript("invokePlayVideo()", new JavascriptResult());
            }
            catch (Java.Lang.Exception e)
            {
                App.ExceptionDescription(_pageName, "PlayVideo", e);
            }
        }

        public void PauseVideo()
        {
            try
            {
                _isPlaying = false;
                _webView.EvaluateJavascript("invokePauseVideo()", new JavascriptResult());
            }
            catch (Java.Lang.Exception e)
            {
                App.ExceptionDescription(_pageName, "PauseVideo", e);
            }
        }

        public void StopVideo()
        {
            try
            {
                _isPlaying = false;
                _webView.EvaluateJavascript("invokeStopVideo()", new JavascriptResult());
            }
            catch (Java.Lang.Exception e)
            {
                App.ExceptionDescription(_pageName, "StopVideo", e);
            }
        }

        public void GetVideoCurrentTime()
        {
            try
            {
                _webView.EvaluateJavascript("invokeGetCurrentTime()", new JavascriptResult());
            }
            catch (Java.Lang.Exception e)
            {
                App.ExceptionDescription(_pageName, "GetVideoCurrentTime", e);
            }
        }
    }
}
