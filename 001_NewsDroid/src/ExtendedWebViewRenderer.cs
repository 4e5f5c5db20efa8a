/*
 * Connects the shared ExtendedWebView control to a native Android WebView. On first attach the
 * renderer configures the view, installs a navigation client and a full-screen chrome client, and
 * registers nested Java objects under fixed script names so page script can call back into the
 * app. Property changes on the control and a MessagingCenter message become calls to page
 * functions through EvaluateJavascript. The private WebViewClient decides, per URL, whether the
 * WebView loads it or App's helpers take over, and it sizes the control to the page height once
 * loading finishes. Every handler depends on OnElementChanged having set _extendedWebView and
 * _webView first.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Net.Http;
using Android.Webkit;
using Java.Interop;
using News.Controls;
using News.Droid.Renderers;
using News.Models;
using News.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Device = Xamarin.Forms.Device;
using WebView = Android.Webkit.WebView;

[assembly: Xamarin.Forms.ExportRenderer(typeof(News.Controls.ExtendedWebView), typeof(News.Droid.ExtendedWebViewRenderer))]
namespace News.Droid
{
    public class ExtendedWebViewRenderer : WebViewRenderer
    {
        /// <summary>
        /// Both are set in each OnElementChanged; the property handlers, the script calls and the
        /// full-screen handlers read them without checking for null.
        /// </summary>
        private ExtendedWebView _extendedWebView;
        private WebView _webView;
        private Context _context;
        /// <summary>
        /// Page tag passed to App.ExceptionDescription. It is static so the nested script-interface
        /// classes can use it too.
        /// </summary>
        private static string _pageName = "android_ExtendedWebViewRenderer";

        public ExtendedWebViewRenderer(Context context) : base(context)
        {
            _context = context;
            // Each bool message from MainTabbedPage reaches the page's invokeSetStickFullscreen
            // function, but only when App.IsAndroid is set.
            MessagingCenter.Subscribe<MainTabbedPage, bool>(this, "androidPhoneFullscreen", (s, isFullscreen) =>
            {
                SetStickyFullscreen(isFullscreen);
            });
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The base runs first, so the standard WebView properties are applied before the
            // extended ones below.
            base.OnElementPropertyChanged(sender, e);
            // An exception from any case is logged here, not rethrown. This includes a
            // NullReferenceException when the fields are still unset.
            try
            {
                switch (e.PropertyName)
                {
                    case "IsStopLoading":
                        {
                            // Only a change to true stops loading. The property must return to
                            // false before a later true raises a change again.
                            if (_extendedWebView.IsStopLoading)
                            {
                                _webView.StopLoading();
                            }
                        }
                        break;
                    case "IsAllVideosReset":
                        {
                            if (_extendedWebView.IsAllVideosReset)
                            {
                                ResetAllVideos();
                            }
                        }
                        break;
                    case "IsOrientationChanged":
                        {
                            // This case runs on any change, true or false, and always sends the
                            // current App.IsVerticalMode to the page.
                            OrientationChanged();
                        }
                        break;
                    case "FontSize":
                        {
                            UpdateFontSize(_extendedWebView.FontSize);
                        }
                        break;
                    case "IsRefreshCommand":
                        {
                            // Any change of IsRefreshCommand reloads the page, whatever its new
                            // value.
                            _webView.Reload();
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                App.ExceptionDescription(_pageName, "OnElementPropertyChanged", ex);
            }
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);
            try
            {
                // When the element is detached, NewElement is null, so _extendedWebView becomes
                // null.
                _extendedWebView = e.NewElement as ExtendedWebView;
                _webView = Control;

                // Native setup runs only when there is no old element. This registers the clients
                // and script objects once per native view rather than on each element swap.
                if (e.OldElement == null)
                {
                    _webView.Settings.SetSupportMultipleWindows(false);
                    _webView.Settings.MediaPlaybackRequiresUserGesture = false;
                    // Scripts must be enabled because every renderer-to-page call below uses
                    // EvaluateJavascript, and the objects below are only reachable from script.
                    _webView.Settings.JavaScriptEnabled = true;
                    _webView.SetWebViewClient(new ExtendedWebViewClient(_extendedWebView, _webView, this));
                    var fullscreenChromeClient = new FullScreenEnabledWebChromeClient();
                    fullscreenChromeClient.EnterFullscreenRequested += OnEnterFullscreenRequested;
                    fullscreenChromeClient.ExitFullscreenRequested += OnExitFullscreenRequested;
                    _webView.SetWebChromeClient(fullscreenChromeClient);
                    // Page script reaches each object through the name given here and calls the
                    // method named in its Export attribute, for example
                    // JavascriptZoomImage.zoomImage(url).
                    _webView.AddJavascriptInterface(new JS2CS(_context, _extendedWebView), "JavascriptToClass");
                    _webView.AddJavascriptInterface(new JSImage(_context, _extendedWebView), "JavascriptZoomImage");
                    _webView.AddJavascriptInterface(new JSHideAd(_context, _extendedWebView), "JavascriptHideAd");
                    _webView.AddJavascriptInterface(new JSShowAd(_context, _extendedWebView), "JavascriptShowAd");
                    _webView.AddJavascriptInterface(new JSSizeAd(_context, _extendedWebView), "JavascriptSizeAd");
                    _webView.AddJavascriptInterface(new JSWebAlert(_context, _extendedWebView), "JavascriptWebAlert");
                }
            }
            catch (Exception ex)
            {
                App.ExceptionDescription(_pageName, "OnElementChanged", ex);
            }
        }

        private void OnEnterFullscreenRequested(object sender, EnterFullScreenRequestedEventArgs eventArgs)
        {
            // Each command runs only when it is bound and executable. CanExecute is asked with
            // null, even though Execute receives the view.
            if (_extendedWebView.EnterFullScreenCommand != null && _extendedWebView.EnterFullScreenCommand.CanExecute(null))
            {
                // The page is asked for its scroll position before the switch to full screen and
                // asked to restore it after. SetScrollY returns at once and calls the page 2500 ms
                // later.
                GetScrollY();
                // ToView wraps the native full-screen view that the chrome client supplies as a
                // Forms view, which is then handed to the command.
                _extendedWebView.EnterFullScreenCommand.Execute(eventArgs.View.ToView());
                SetScrollY();
            }
        }

        private void OnExitFullscreenRequested(object sender, EventArgs eventArgs)
        {
            if (_extendedWebView.ExitFullScreenCommand != null && _extendedWebView.ExitFullScreenCommand.CanExecute(null))
            {
                _extendedWebView.ExitFullScreenCommand.Execute(null);
            }
        }

        /// <summary>
        /// Exposed to scripts as JavascriptToClass; its refreshZALBEFEN call stops the audio stream.
        /// </summary>
        public class JS2CS : Java.Lang.Object
        {
            private ExtendedWebView _extendedWebView;
            Context context;
            public JS2CS(Context context, ExtendedWebView extendedWebView)
            {
                _extendedWebView = extendedWebView;
                this.context = context;
            }

            /// <summary>
            /// Runs on a WebView script thread rather than the UI thread whenever the page calls
            /// JavascriptToClass.refreshZALBEFEN().
            /// </summary>
            [JavascriptInterface]
            [Export("refreshZALBEFEN")]
            public void Run()
            {
                try
                {
                    App.StopAudioStream(null);
                }
                catch (Exception ex)
                {
                    App.ExceptionDescription(_pageName, "refreshZALBEFEN", ex);
                }
            }
        }

        public class JSImage : Java.Lang.Object
        {
            private ExtendedWebView _extendedWebView;
            Context context;
            public JSImage(Context context, ExtendedWebView extendedWebView)
            {
                _extendedWebView = extendedWebView;
                this.context = context;
            }

            [JavascriptInterface]
            [Export("zoomImage")]
            public void Run(string url)
            {
                try
                {
                    // Page navigation is queued to the UI thread. The surrounding catch covers
                    // only the queuing, not exceptions raised later inside OpenImagePage.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await App.NavigationService.OpenImagePage(url);
                    });
                }
                catch (Exception ex)
                {
                    App.ExceptionDescription(_pageName, "zoomImage", ex);
                }
            }
        }

        public class JSWebAlert : Java.Lang.Object
        {
            private ExtendedWebView _extendedWebView;
            Context context;
            public JSWebAlert(Context context, ExtendedWebView extendedWebView)
            {
                _extendedWebView = extendedWebView;
                this.context = context;
            }

            [JavascriptInterface]
            [Export("webAlert")]
            public void Run(string message)
            {
            }
        }

        public class JSHideAd : Java.Lang.Object
        {
            private ExtendedWebView _extendedWebView;
            Context context;
            public JSHideAd(Context context, ExtendedWebView extendedWebView)
            {
                _extendedWebView = extendedWebView;
                this.context = context;
            }

            [JavascriptInterface]
            [Export("hideAd")]
            public void Run(string type)
            {
                try
                {
                    // The page's raw type string goes straight to the command. Nothing happens
                    // when no command is bound.
                    if (_extendedWebView.HideAdCommand != null)
                    {
                        _extendedWebView.HideAdCommand.Execute(type);
                    }
                }
                catch (Exception ex)
                {
                    App.ExceptionDescription(_pageName, "hideAd", ex);
                }
            }
        }

        public class JSShowAd : Java.Lang.Object
        {
            private ExtendedWebView _extendedWebView;
            Context context;
            public JSShowAd(Context context, ExtendedWebView extendedWebView)
            {
                _extendedWebView = extendedWebView;
                this.context = context;
            }

            [JavascriptInterface]
            [Export("showAd")]
            public void Run(string type)
            {
                try
                {
                    if (_extendedWebView.ShowAdCommand != null)
                    {
                        _extendedWebView.ShowAdCommand.Execute(type);
                    }
                }
                catch (Exception ex)
                {
                    App.ExceptionDescription(_pageName, "showAd", ex);
                }
            }
        }

        public class JSSizeAd : Java.Lang.Object
        {
            private ExtendedWebView _extendedWebView;
            Context context;
            public JSSizeAd(Context context, ExtendedWebView extendedWebView)
            {
                _extendedWebView = extendedWebView;
                this.context = context;
            }

            [JavascriptInterface]
            [Export("sizeAd")]
            public void Run(string type)
            {
                try
                {
                    if (_extendedWebView.SizeAdCommand != null)
                    {
                        // The raw string is logged before it is parsed.
                        App.Log(type);
                        // The last character is a flag, and the rest is the ad source. For "top1",
                        // From is "top" and IsMREC is false; for "side0", IsMREC is true. An empty
                        // or null string throws here, and the catch below logs it.
                        int length = type.Length;
                        var res = type.Remove(length - 1);
                        var status = type.Substring(length - 1, 1);

                        var resize = new AdResize()
                        {
                            From = res,
                            IsMREC = status == "0"
                        };

                        _extendedWebView.SizeAdCommand.Execute(resize);
                    }
                }
                catch (Exception ex)
                {
                    App.ExceptionDescription(_pageName, "sizeAd", ex);
                }
            }
        }

        /// <summary>
        /// An instance is passed as the value callback to each EvaluateJavascript call in this
        /// renderer. JsResult exposes the task of the TaskCompletionSource.
        /// </summary>
        public class ExtendedWebJavascriptResult : Java.Lang.Object, IValueCallback
        {
            TaskCompletionSource<string> source;
            public Task<string> JsResult => source.Task;

            public ExtendedWebJavascriptResult()
            {
                source = new TaskCompletionSource<string>();
            }

            /// <summary>
            /// The WebView calls this with the evaluated script's result once the script finishes.
            /// </summary>
            public void OnReceiveValue(Java.Lang.Object result)
            {
                try
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                    });
                }
                catch (Java.Lang.Exception exc)
                {
                    // A Java exception thrown while queuing marks the task as faulted and is also
                    // logged.
                    source.SetException(exc);
                    App.ExceptionDescription(_pageName, "JavascriptResult", exc);
                }
            }
        }

        /// <summary>
        /// The client keeps the renderer so that OnPageFinished can call WebNavigated, and it keeps
        /// the native view so it can blank or stop the current load.
        /// </summary>
        private class ExtendedWebViewClient : WebViewClient
        {
            private ExtendedWebViewRenderer _extendedWebViewRenderer;
            private ExtendedWebView _extendedWebView;
            /// <summary>
            /// Carries state between page starts. It is set when a matched URL containing
            /// "redir?p=" starts loading, and the next started page that is not itself matched is
            /// then taken out of the WebView.
            /// </summary>
            private bool _isOutbrain;
            private WebView _webView;

            public ExtendedWebViewClient(ExtendedWebView extendedWebView, WebView webView, ExtendedWebViewRenderer extendedWebViewRenderer)
            {
                _extendedWebViewRenderer = extendedWebViewRenderer;
                _extendedWebView = extendedWebView;
                _webView = webView;
            }

            /// <summary>
            /// This override is async void, so the WebView continues past it while the awaits below
            /// are pending. The blanking with LoadUrl("") happens only after CloseAllModal
            /// completes.
            /// </summary>
            public override async void OnPageStarted(WebView view, string url, Bitmap favicon)
            {
                base.OnPageStarted(view, url, favicon);

                try
                {
                    if (_extendedWebView != null)
                    {
                        try
                        {
                            if (_extendedWebView.NavigatingCommand != null)
                            {
                                _extendedWebView.NavigatingCommand.Execute(null);
                            }

                            // Routing applies only when the control has neither ExtendedSource nor
                            // HTML content, meaning it is browsing plain URLs. A null
                            // HTMLStringSource does not equal "", so routing is skipped in that
                            // case.
                            if (_extendedWebView.ExtendedSource == null && _extendedWebView.HTMLStringSource == "")
                            {
                                // Cases are tested in order. A matched URL with "redir?p=" is let
                                // through and remembered; any other matched URL is blanked and
                                // handed to App.OpenUrl.
                                if (IsOutbrainUrl(url))
                                {
                                    if (url.Contains("redir?p="))
                                    {
                                        _isOutbrain = true;
                                    }
                                    else
                                    {
                                        // Both the native view and the bound ExtendedUrl are
                                        // cleared before the URL leaves the WebView.
                                        _webView.LoadUrl("");
                                        _extendedWebView.ExtendedUrl = "";
                                        OpenUrl(url);
                                    }
                                }
                                else if (App.IsPathDeeplinkApproved(url) && _isOutbrain)
                                {
                                    _isOutbrain = false;
                                    await App.NavigationService.CloseAllModal(true);
                                    _webView.LoadUrl("");
                                    _extendedWebView.ExtendedUrl = "";
                                    OpenInAppUrl(url);
                                }
                                else if (_isOutbrain)
                                {
                                    _isOutbrain = false;
                                    await App.NavigationService.CloseAllModal(true);
                                    _webView.LoadUrl("");
                                    _extendedWebView.ExtendedUrl = "";
                                    OpenUrl(url);
                                }
                                else if (App.IsLinkingToApp(url))
                                {
                                    _webView.StopLoading();
                                    OpenUrl(url);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            App.ExceptionDescription(_pageName, "Unable to started article", ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    App.ExceptionDescription(_pageName, "OnPageStarted", ex);
                }
            }

            public override async void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);
                try
                {
                    if (_extendedWebView != null)
                    {
                        try
                        {
                            // The page is told it navigated before NavigatedCommand runs.
                            _extendedWebViewRenderer.WebNavigated();

                            if (_extendedWebView.NavigatedCommand != null)
                            {
                                _extendedWebView.NavigatedCommand.Execute(null);
                            }

                            // ContentHeight can still be 0 when the page reports finished. The
                            // loop waits at most 10 times 100 ms, about one second. If the height
                            // is still 0, HeightRequest is set to 0.
                            var tryCountContentHeight = 10;
                            while (view.ContentHeight == 0 && tryCountContentHeight-- > 0)
                            {
                                await Task.Delay(100);
                            }

                            _extendedWebView.HeightRequest = view.ContentHeight;
                        }
                        catch (Exception ex)
                        {
                            App.ExceptionDescription(_pageName, "Unable to loaded article", ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    App.ExceptionDescription(_pageName, "OnPageFinished", ex);
                }
            }

            /// <summary>
            /// Returning true keeps the WebView from loading the URL; false lets it load.
            /// </summary>
            public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
            {
                try
                {
                    var url = request.Url.ToString();

                    // When the control shows a plain URL instead of its own source or HTML, every
                    // link loads in the WebView. Only links inside supplied content are routed.
                    if (_extendedWebView.ExtendedSource == null && _extendedWebView.HTMLStringSource == "")
                    {
                        return false;
                    }

                    var internalLink = Data.Constants.InternalLink;
                    // For InternalLink + "/open/123", articleId is "123". Replace removes every
                    // occurrence of the prefix, not only a leading one.
                    if (url.Contains(internalLink + "/open/"))
                    {
                        var articleId = url.Replace(internalLink + "/open/", "");
                        // The flag is set before OpenArticle starts, because that method yields
                        // before it opens anything.
                        App.IsRelatedArticleOpened = true;
                        OpenArticle(articleId);
                        return true;
                    }
                    else if (IsOutbrainUrl(url))
                    {
                        // Matched URLs are always blocked, and are forwarded only when a redirect
                        // command is bound.
                        if (_extendedWebView.OutbrainRedirectCommand != null)
                        {
                            _extendedWebView.OutbrainRedirectCommand.Execute(url);
                        }

                        return true;
                    }
                    else if (IsAds(url))
                    {
                        OpenUrl(url);
                        return true;
                    }

                    // Any remaining link goes to App.OpenInAppUrl with the current article. Each
                    // routed branch returns true.
                    OpenInAppUrl(url);
                    return true;
                }
                catch (Exception ex)
                {
                    App.ExceptionDescription(_pageName, "ShouldOverrideUrlLoading", ex);
                }

                // Reached only after an exception has been logged; the base decision then applies.
                return base.ShouldOverrideUrlLoading(view, request);
            }

            /// <summary>
            /// This method is async void, and Task.Yield defers its work until after
            /// ShouldOverrideUrlLoading has returned true.
            /// </summary>
            private async void OpenArticle(string articleId)
            {
                try
                {
                    await Task.Yield();

                    // The URL comes from the control's current Article, which GetArticle may
                    // return as null, not from articleId. articleId is passed separately.
                    var url = App.ArticlesService.GetArticleUrl(GetArticle());

                    App.OpenArticlePage(articleId, PagesType.ArticlePage, url);
                }
                catch (Exception ex)
                {
                    App.ExceptionDescription(_pageName, "OpenArticle", ex);
                }
            }

            /// <summary>
            /// Returns null when the control or its Article is missing, and also after a logged
            /// exception.
            /// </summary>
            private Article GetArticle()
            {
                try
                {
                    if (_extendedWebView != null && _extendedWebView.Article != null)
                    {
                        return _extendedWebView.Article;
                    }
                }
                catch (Exception ex)
                {
                    App.ExceptionDescription(_pageName, "GetArticle", ex);
                }

                return null;
            }

            /// <summary>
            /// Shared by OnPageStarted and ShouldOverrideUrlLoading, so both apply the same
            /// App.AdService test.
            /// </summary>
            private bool IsOutbrainUrl(string url)
            {
                return App.AdService.IsOutbrainUrl(url);
            }

            private void OpenInAppUrl(string url)
            {
                var article = GetArticle();
                App.OpenInAppUrl(url, article);
            }

            private void OpenUrl(string url)
            {
                App.OpenUrl(url);
            }

            private bool IsAds(string url)
            {
                return App.IsAds(url);
            }
        }

        /// <summary>
        /// Sends the size to the page's invokeUpdateFontsize function. A size of 1.5 becomes
        /// invokeUpdateFontsize(1.5);.
        /// </summary>
        public void UpdateFontSize(double fontSize)
        {
            try
            {
                var javascriptResult = new ExtendedWebJavascriptResult();
                // The size is formatted with the invariant culture, so it stays one number even where
                // the culture writes decimals with a comma.
                var method = $"invokeUpdateFontsize({fontSize.ToString(System.Globalization.CultureInfo.InvariantCulture)});";
                _webView.EvaluateJavascript(method, javascriptResult);
            }
            catch (Exception ex)
            {
                App.ExceptionDescription(_pageName, "UpdateFontSize", ex);
            }
        }

        public void ResetAllVideos()
        {
            var javascriptResult = new ExtendedWebJavascriptResult();
            // bool.ToString gives "True" or "False", and lowering it yields the script literals.
            // Vertical mode produces invokeResetAllVideo(true);. This method has no try, so errors
            // reach the catch in OnElementPropertyChanged.
            string method = "invokeResetAllVideo(" + App.IsVerticalMode.ToString().ToLower() + ");";
            _webView.EvaluateJavascript(method, javascriptResult);
        }

        public void OrientationChanged()
        {
            var javascriptResult = new ExtendedWebJavascriptResult();
            // Uses the same true/false formatting as ResetAllVideos, and is likewise caught only
            // by OnElementPropertyChanged.
            string method = "invokeOrientationChanged(" + App.IsVerticalMode.ToString().ToLower() + ");";
            _webView.EvaluateJavascript(method, javascriptResult);
        }

        /// <summary>
        /// Called from OnPageFinished on each completed load, before NavigatedCommand runs.
        /// </summary>
        public void WebNavigated()
        {
            var javascriptResult = new ExtendedWebJavascriptResult();
            string method = "invokeWebNavigated();";
            _webView.EvaluateJavascript(method, javascriptResult);
        }

        public void SetStickyFullscreen(bool isFullscreen)
        {
            try
            {
                if (App.IsAndroid)
                {
                    var javascriptResult = new ExtendedWebJavascriptResult();
                    // Note the page function name invokeSetStickFullscreen. For a full-screen
                    // message the call is invokeSetStickFullscreen(true);.
                    string method = "invokeSetStickFullscreen(" + isFullscreen.ToString().ToLower() + ");";
                    _webView.EvaluateJavascript(method, javascriptResult);
                }
            }
            catch (Exception ex)
            {
                App.ExceptionDescription(_pageName, "AndroidFullscreen", ex);
            }
        }

        /// <summary>
        /// The renderer never reads a value back from this call. Restoring the scroll position
        /// depends only on the later invokeSetScrollY call.
        /// </summary>
        public void GetScrollY()
        {
            try
            {
                if (App.IsAndroid)
                {
                    var javascriptResult = new ExtendedWebJavascriptResult();
                    string method = "invokeGetScrollY();";
                    _webView.EvaluateJavascript(method, javascriptResult);
                }
            }
            catch (Exception ex)
            {
                App.ExceptionDescription(_pageName, "GetScrollY", ex);
            }
        }

        /// <summary>
        /// This method is async void, so the caller continues at the delay. The page call runs 2500
        /// ms later, and exceptions after the delay are still caught and logged here.
        /// </summary>
        public async void SetScrollY()
        {
            try
            {
                if (App.IsAndroid)
                {
                    await Task.Delay(2500);
                    var javascriptResult = new ExtendedWebJavascriptResult();
                    string method = "invokeSetScrollY();";
                    _webView.EvaluateJavascript(method, javascriptResult);
                }
            }
            catch (Exception ex)
            {
                App.ExceptionDescription(_pageName, "SetScrollY", ex);
            }
        }
    }
}
