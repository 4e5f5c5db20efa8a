using System;
using Android.Views;
using Android.Webkit;

namespace News.Droid.Renderers
{
    /// <summary>
    /// Chrome client that turns the web view's custom-view (fullscreen video) calls into events, so
    /// the renderers can hand the native video view to shared code and take it back.
    /// </summary>
    public class FullScreenEnabledWebChromeClient : WebChromeClient
    {
        public event EventHandler<EnterFullScreenRequestedEventArgs> EnterFullscreenRequested;

        public event EventHandler ExitFullscreenRequested;

        public override void OnShowCustomView(View view, ICustomViewCallback callback)
        {
            EnterFullscreenRequested?.Invoke(this, new EnterFullScreenRequestedEventArgs(view));
        }

        public override void OnHideCustomView()
        {
            ExitFullscreenRequested?.Invoke(this, EventArgs.Empty);
        }
    }
}
