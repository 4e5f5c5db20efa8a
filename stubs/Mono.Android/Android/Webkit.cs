// Stand-in for Android.Webkit (Mono.Android).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Stubs.Os;

namespace Android.Webkit
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public sealed class JavascriptInterfaceAttribute : Attribute { }

    public interface IValueCallback : IJavaObject
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public interface IWebResourceRequest : IJavaObject
    {
        Android.Net.Uri Url { get; }
        bool IsForMainFrame { get; }
        bool HasGesture { get; }
        string Method { get; }
        IDictionary<string, string> RequestHeaders { get; }
    }

    internal sealed class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
    {
        public WebResourceRequest(string url) { Url = Android.Net.Uri.Parse(url); }
        public Android.Net.Uri Url { get; }
        /// <summary>
        /// Every request reports the main frame, a user gesture, GET and no headers, whereas on
        /// Android these values come from the actual navigation.
        /// </summary>
        public bool IsForMainFrame => true;
        public bool HasGesture => true;
        public string Method => "GET";
        public IDictionary<string, string> RequestHeaders { get; } = new Dictionary<string, string>();
    }

    public abstract class WebSettings : Java.Lang.Object
    {
        public abstract bool JavaScriptEnabled { get; set; }
        public abstract bool MediaPlaybackRequiresUserGesture { get; set; }
        public abstract bool DomStorageEnabled { get; set; }
        public abstract void SetSupportMultipleWindows(bool support);
        public abstract bool SupportMultipleWindows();
    }

    internal sealed class WebSettingsImpl : WebSettings
    {
        bool multi;
        public override bool JavaScriptEnabled { get; set; }
        public override bool MediaPlaybackRequiresUserGesture { get; set; } = true;
        public override bool DomStorageEnabled { get; set; }
        public override void SetSupportMultipleWindows(bool support) => multi = support;
        public override bool SupportMultipleWindows() => multi;
        public override string ToString() => "JavaScriptEnabled=" + JavaScriptEnabled + " MediaPlaybackRequiresUserGesture=" + MediaPlaybackRequiresUserGesture + " SupportMultipleWindows=" + multi;
    }

    public class WebViewClient : Java.Lang.Object
    {
        public WebViewClient() { }
        protected WebViewClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual void OnPageStarted(WebView view, string url, Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        #pragma warning disable 612
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => ShouldOverrideUrlLoading(view, request.Url.ToString());
#pragma warning restore 612
        [Obsolete]
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public WebChromeClient() { }
        protected WebChromeClient(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual void OnProgressChanged(WebView view, int newProgress) { }
        public virtual void OnShowCustomView(View view, ICustomViewCallback callback) { }
        public virtual void OnHideCustomView() { }

        public interface ICustomViewCallback : IJavaObject
        {
            void OnCustomViewHidden();
        }
    }

    public class WebView : ViewGroup
    {
        internal readonly Dictionary<string, Java.Lang.Object> bridges = new Dictionary<string, Java.Lang.Object>();
        internal readonly List<string> scripts = new List<string>();
        internal string content;
        int generation;
        readonly WebSettings settings = new WebSettingsImpl();

        public WebView(Context context) : base(context) { WebViews.Add(this); }
        protected WebView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { WebViews.Add(this); }

        public virtual WebSettings Settings => settings;
        public virtual WebViewClient WebViewClient { get; private set; }
        public virtual WebChromeClient WebChromeClient { get; private set; }
        public virtual string Url { get; private set; }
        public virtual string OriginalUrl { get; private set; }
        public virtual string Title { get; private set; }
        public virtual int ContentHeight { get; private set; }
        public virtual int Progress { get; private set; }

        public virtual void SetWebViewClient(WebViewClient client) => WebViewClient = client;
        public virtual void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;
        public virtual void AddJavascriptInterface(Java.Lang.Object @object, string name) { lock (bridges) bridges[name] = @object; }
        public virtual void RemoveJavascriptInterface(string name) { lock (bridges) bridges.Remove(name); }

        public virtual void LoadUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return;
            if (url.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase)) { EvaluateJavascript(url.Substring(11), null); return; }
            Load(url, url, null);
        }
        public virtual void LoadData(string data, string mimeType, string encoding) => Load("data:" + mimeType + "," + (data ?? ""), "data:" + mimeType, data ?? "");
        public virtual void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
            => Load(string.IsNullOrEmpty(baseUrl) ? "about:blank" : baseUrl, baseUrl ?? "about:blank", data ?? "");
        public virtual void Reload() { if (Url != null) Load(Url, OriginalUrl, content); }
        public virtual void StopLoading() { generation++; Logcat.Write("chromium", "stop loading " + Url); }
        public virtual void Destroy() { StopLoading(); WebViews.Remove(this); }

        /// <summary>
        /// No script runs here, and the callback always gets the string null, whereas Android
        /// passes the script's result as JSON.
        /// </summary>
        public virtual void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            lock (scripts) scripts.Add(script);
            Logcat.Write("chromium", "evaluate: " + script);
            if (resultCallback != null) MainThread.Post(() => resultCallback.OnReceiveValue(new JsValue("null")));
        }

        /// <summary>
        /// No page is fetched or rendered, unlike Android. On the main thread the code sets Url and
        /// takes Title from the first &lt;title&gt;…&lt;/title&gt; pair. ContentHeight becomes 100
        /// plus a quarter of the text length, so a 400-character page gives 200. It then calls
        /// OnPageStarted, OnProgressChanged(100) and OnPageFinished. A later load or StopLoading
        /// increments generation, so a pending load is dropped.
        /// </summary>
        void Load(string url, string original, string data)
        {
            int g = ++generation;
            Logcat.Write("chromium", "load " + url + (data != null ? " (" + data.Length + " chars)" : ""));
            MainThread.Post(() =>
            {
                if (g != generation) return;
                Url = url; OriginalUrl = original; content = data; ContentHeight = 0; Progress = 10;
                WebViewClient?.OnPageStarted(this, url, null);
                if (g != generation) return;
                var text = data ?? url;
                ContentHeight = 100 + text.Length / 4;
                Progress = 100;
                Title = TitleOf(data) ?? url;
                WebChromeClient?.OnProgressChanged(this, 100);
                WebViewClient?.OnPageFinished(this, url);
            });
        }

        static string TitleOf(string html)
        {
            if (html == null) return null;
            int a = html.IndexOf("<title>", StringComparison.OrdinalIgnoreCase), b = html.IndexOf("</title>", StringComparison.OrdinalIgnoreCase);
            return a >= 0 && b > a ? html.Substring(a + 7, b - a - 7).Trim() : null;
        }

        internal void Navigate(string url)
        {
            var client = WebViewClient;
            if (client != null && client.ShouldOverrideUrlLoading(this, new WebResourceRequest(url))) { Logcat.Write("chromium", "link handled by client: " + url); return; }
            LoadUrl(url);
        }

        sealed class JsValue : Java.Lang.Object
        {
            readonly string v;
            public JsValue(string v) { this.v = v; }
            public override string ToString() => v;
        }
    }
}
