/*
 * Android renderer for AutoWebView that sizes the Forms view to fit the page it has loaded.
 * Whenever an element property changes, it installs a WebViewClient that holds the AutoWebView.
 * When a page finishes loading, that client waits for the native content height and copies it into
 * HeightRequest. Errors are passed to App.ExceptionDescription and are not rethrown.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Android.Content;
using Android.Webkit;
using News.Controls;
using News.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(News.Controls.AutoWebView), typeof(News.Droid.Renderers.AutoWebViewAndroidRenderer))]
namespace News.Droid.Renderers
{
    public class AutoWebViewAndroidRenderer : WebViewRenderer
    {
        string _pageName = "android_AutoWebViewAndroidRenderer";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        public AutoWebViewAndroidRenderer(Context context) : base(context) { }

        /// <summary>
        /// WebView's property changed event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // A new client is built on every property change and replaces the previous one. Each
            // client wraps whatever Element is current at that moment.
            try
            {
                // Set WebViewClient to our custom class
                Control.SetWebViewClient(new ExtendedWebViewClient(Element as AutoWebView));
            }
            catch (Exception ee)
            {
                App.ExceptionDescription(_pageName, "OnElementPropertyChanged", ee);
            }
        }

        /// <summary>
        /// Extended WebViewClient.
        /// </summary>
        private class ExtendedWebViewClient : WebViewClient
        {
            /// <summary>
            /// This is null when the element is not an AutoWebView. In that case OnPageFinished
            /// leaves the height alone.
            /// </summary>
            AutoWebView _autoWebView;

            string _pageName = "android_AutoWebViewAndroidRenderer";

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="webView"></param>
            public ExtendedWebViewClient(AutoWebView webView)
            {
                try
                {
                    _autoWebView = webView;
                }
                catch (Exception ee)
                {
                    App.ExceptionDescription(_pageName, "ExtendedWebViewClient", ee);
                }
            }


            // C# to adjust height because Xamarin.Forms.WebView has a bug where HeightRequest is not 
            // respected, similar to https://bugzilla.xamarin.com/show_bug.cgi?id=26152 
            public async override void OnPageFinished(Android.Webkit.WebView view, string url)
            {
                base.OnPageFinished(view, url);

                try
                {
                    if (_autoWebView != null)
                    {
                        // The loop polls up to 10 times at 100 ms, about one second in all, while
                        // the content height is still 0. Because ContentHeight is tested first,
                        // tryCount is not decremented once a height appears. Counting 10, 9, ...,
                        // 1 gives exactly 10 waits before 0 > 0 stops the loop.
                        int tryCount = 10;
                        while (view.ContentHeight == 0 && tryCount-- > 0)
                        {
                            await Task.Delay(100);
                        }

                        // The height is copied even if polling ran out, so it can still be 0 here.
                        _autoWebView.HeightRequest = view.ContentHeight;
                    }
                }
                catch (Exception ee)
                {
                    App.ExceptionDescription(_pageName, "OnPageFinished", ee);
                }
            }
        }
    }
}
