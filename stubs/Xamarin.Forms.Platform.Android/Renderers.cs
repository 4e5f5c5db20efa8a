// Stand-in for the renderer bases and helpers of Xamarin.Forms' Android platform (Xamarin.Forms.Platform.Android.dll, FormsViewGroup.dll).
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Android.Content;
using Android.Webkit;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using AColor = Android.Graphics.Color;
using AListView = Android.Widget.ListView;
using AProgressBar = Android.Widget.ProgressBar;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;
using AWebView = Android.Webkit.WebView;
using ViewStates = Android.Views.ViewStates;

[assembly: ExportRenderer(typeof(TabbedPage), typeof(Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer))]
[assembly: ExportRenderer(typeof(Xamarin.Forms.WebView), typeof(WebViewRenderer))]
[assembly: ExportRenderer(typeof(ListView), typeof(ListViewRenderer))]
[assembly: ExportRenderer(typeof(ProgressBar), typeof(ProgressBarRenderer))]
[assembly: ExportRenderer(typeof(ScrollView), typeof(ScrollViewRenderer))]
[assembly: ExportRenderer(typeof(ImageButton), typeof(ImageButtonRenderer))]
[assembly: ExportRenderer(typeof(NativeViewWrapper), typeof(NativeViewWrapperRenderer))]

namespace Xamarin.Forms.Platform.Android
{
    public class FormsViewGroup : AViewGroup
    {
        public FormsViewGroup(Context context) : base(context) { }
    }

    public interface IVisualElementRenderer : IRegisterable, IDisposable
    {
        VisualElement Element { get; }
        AView View { get; }
        void SetElement(VisualElement element);
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement NewElement { get; private set; }
        public TElement OldElement { get; private set; }
    }

    public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement>
    {
        public VisualElementChangedEventArgs(VisualElement oldElement, VisualElement newElement) : base(oldElement, newElement) { }
    }

    public abstract class PlatformEffect : PlatformEffect<AViewGroup, AView> { }

    public abstract class VisualElementRenderer<TElement> : FormsViewGroup, IVisualElementRenderer, IEffectControlProvider where TElement : VisualElement
    {
        readonly PropertyChangedEventHandler _propertyChangeHandler;

        protected VisualElementRenderer(Context context) : base(context) { _propertyChangeHandler = OnElementPropertyChanged; }

        public TElement Element { get; private set; }
        public AViewGroup ViewGroup => this;
        internal virtual AView NativeControl => this;
        VisualElement IVisualElementRenderer.Element => Element;
        AView IVisualElementRenderer.View => this;
        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TElement)element);

        public void SetElement(TElement element)
        {
            var old = Element;
            Element = element;
            Stubs.Forms.Support.Swap(old, element, _propertyChangeHandler);
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, element));
            Stubs.Forms.Support.Attach(this, this, old, element);
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) => Stubs.Forms.Support.Sync(this, e, Element);
        void IEffectControlProvider.RegisterEffect(Effect effect) => Stubs.Forms.Support.Register(effect, this, NativeControl);

        protected override void Dispose(bool disposing)
        {
            // As on the real platform, a disposed renderer lets go of its element.
            if (disposing) { Stubs.Forms.Support.Swap(Element, null, _propertyChangeHandler); Element = null; }
            base.Dispose(disposing);
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context) { }

        public TNativeView Control { get; private set; }
        internal override AView NativeControl => Control;

        protected void SetNativeControl(TNativeView control)
        {
            if (Control != null) RemoveView(Control);
            Control = control;
            if (control != null) AddView(control);
        }
    }

    public class WebViewRenderer : ViewRenderer<WebView, AWebView>, IWebViewDelegate
    {
        public const string AssetBaseUrl = "file:///android_asset/";

        public WebViewRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                var web = new AWebView(Context);
                web.Settings.JavaScriptEnabled = true;
                web.Settings.DomStorageEnabled = true;
                web.SetWebViewClient(new Stubs.Forms.FormsWebViewClient(this));
                web.SetWebChromeClient(new WebChromeClient());
                SetNativeControl(web);
            }
            if (e.OldElement is IWebViewController o)
            {
                o.EvalRequested -= OnEvalRequested; o.EvaluateJavaScriptRequested -= OnEvaluateJavaScriptRequested; o.ReloadRequested -= OnReloadRequested;
            }
            if (e.NewElement is IWebViewController n)
            {
                n.EvalRequested += OnEvalRequested; n.EvaluateJavaScriptRequested += OnEvaluateJavaScriptRequested; n.ReloadRequested += OnReloadRequested;
            }
            Load();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == WebView.SourceProperty.PropertyName) Load();
        }

        void Load() { if (Element?.Source != null && Control != null) Element.Source.Load(this); }

        public void LoadHtml(string html, string baseUrl) => Control.LoadDataWithBaseURL(baseUrl ?? AssetBaseUrl, html, "text/html", "UTF-8", null);
        public void LoadUrl(string url) { if (!SendNavigatingCanceled(url)) Control.LoadUrl(url); }

        internal bool SendNavigatingCanceled(string url)
        {
            if (Element == null) return true;
            // Every navigation is reported as a new page here. The real renderer also reports
            // back, forward and reload navigations.
            var args = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url);
            ((IWebViewController)Element).SendNavigating(args);
            return args.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Element is IWebViewController c)
            {
                c.EvalRequested -= OnEvalRequested; c.EvaluateJavaScriptRequested -= OnEvaluateJavaScriptRequested; c.ReloadRequested -= OnReloadRequested;
            }
            if (disposing) Control?.Destroy();
            base.Dispose(disposing);
        }

        void OnEvalRequested(object sender, EvalRequested e) => Control?.EvaluateJavascript(e.Script, null);
        void OnReloadRequested(object sender, EventArgs e) => Control?.Reload();
        Task<string> OnEvaluateJavaScriptRequested(string script)
        {
            var result = new Stubs.Forms.JavascriptResult();
            Control.EvaluateJavascript(script, result);
            return result.Task;
        }
    }

    public class ListViewRenderer : ViewRenderer<ListView, AListView>
    {
        public ListViewRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);
            // The native list gets no adapter here, so the ListView's items are never shown.
            if (Control == null && e.NewElement != null) SetNativeControl(new AListView(Context));
        }
    }

    public class ProgressBarRenderer : ViewRenderer<ProgressBar, AProgressBar>
    {
        public ProgressBarRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<ProgressBar> e)
        {
            base.OnElementChanged(e);
            if (Control == null && e.NewElement != null) SetNativeControl(new AProgressBar(Context) { Indeterminate = false, Max = 10000 });
            UpdateProgress();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == ProgressBar.ProgressProperty.PropertyName) UpdateProgress();
        }

        void UpdateProgress() { if (Element != null && Control != null) Control.Progress = (int)(Element.Progress * 10000); }
    }

    public class ScrollViewRenderer : NestedScrollView, IVisualElementRenderer, IEffectControlProvider
    {
        readonly PropertyChangedEventHandler _handler;
        ScrollView _view;

        public ScrollViewRenderer(Context context) : base(context) { _handler = HandlePropertyChanged; }

        VisualElement IVisualElementRenderer.Element => _view;
        AView IVisualElementRenderer.View => this;

        public void SetElement(VisualElement element)
        {
            var old = _view;
            _view = (ScrollView)element;
            Stubs.Forms.Support.Swap(old, _view, _handler);
            if (old != null) ((IScrollViewController)old).ScrollToRequested -= OnScrollToRequested;
            if (_view != null) ((IScrollViewController)_view).ScrollToRequested += OnScrollToRequested;
            if (ChildCount == 0) AddView(new FormsViewGroup(Context)); // stands for the content's view
            OnElementChanged(new VisualElementChangedEventArgs(old, element));
            Stubs.Forms.Support.Attach(this, this, old, element);
        }

        protected virtual void OnElementChanged(VisualElementChangedEventArgs e) { }

        void HandlePropertyChanged(object sender, PropertyChangedEventArgs e) => Stubs.Forms.Support.Sync(this, e, _view);
        void IEffectControlProvider.RegisterEffect(Effect effect) => Stubs.Forms.Support.Register(effect, this, this);

        void OnScrollToRequested(object sender, ScrollToRequestedEventArgs e)
        {
            var controller = (IScrollViewController)_view;
            // Only the Forms scroll position is updated here, and ScrollFinished is sent at once.
            // The native view does not scroll, and the animated flag is ignored, unlike in the
            // real renderer.
            var p = e.Mode == ScrollToMode.Element ? controller.GetScrollPositionForElement((VisualElement)e.Element, e.Position) : new Point(e.ScrollX, e.ScrollY);
            controller.SetScrolledPosition(p.X, p.Y);
            controller.SendScrollFinished();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _view != null) { Stubs.Forms.Support.Swap(_view, null, _handler); ((IScrollViewController)_view).ScrollToRequested -= OnScrollToRequested; }
            base.Dispose(disposing);
        }
    }

    public class ImageButtonRenderer : AppCompatImageButton, IVisualElementRenderer, IEffectControlProvider
    {
        readonly PropertyChangedEventHandler _handler;
        ImageButton _element;

        public ImageButtonRenderer(Context context) : base(context)
        {
            _handler = HandlePropertyChanged;
            // A tap sends pressed, released and clicked together here. The real renderer sends
            // pressed on touch down and released on touch up.
            Click += (s, e) => { if (_element is IButtonController b) { b.SendPressed(); b.SendReleased(); b.SendClicked(); } };
        }

        VisualElement IVisualElementRenderer.Element => _element;
        AView IVisualElementRenderer.View => this;

        /// <summary>
        /// The button's image source is not loaded here, unlike in the real renderer.
        /// </summary>
        public void SetElement(VisualElement element)
        {
            var old = _element;
            _element = (ImageButton)element;
            Stubs.Forms.Support.Swap(old, _element, _handler);
            OnElementChanged(new ElementChangedEventArgs<ImageButton>(old, _element));
            Stubs.Forms.Support.Attach(this, this, old, element);
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<ImageButton> e) { }

        void HandlePropertyChanged(object sender, PropertyChangedEventArgs e) => Stubs.Forms.Support.Sync(this, e, _element);
        void IEffectControlProvider.RegisterEffect(Effect effect) => Stubs.Forms.Support.Register(effect, Parent as AViewGroup, this);

        protected override void Dispose(bool disposing)
        {
            if (disposing) Stubs.Forms.Support.Swap(_element, null, _handler);
            base.Dispose(disposing);
        }
    }

    // What LayoutExtensions.ToView returns: a Forms view that keeps a native view, shown by its renderer.
    public class NativeViewWrapper : View
    {
        public NativeViewWrapper(AView nativeView) { NativeView = nativeView; }
        public AView NativeView { get; }
    }

    public class NativeViewWrapperRenderer : ViewRenderer<NativeViewWrapper, AView>
    {
        public NativeViewWrapperRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<NativeViewWrapper> e)
        {
            base.OnElementChanged(e);
            if (Control == null && e.NewElement != null) SetNativeControl(e.NewElement.NativeView);
        }
    }

    public static class LayoutExtensions
    {
        public static View ToView(this AView view) => new NativeViewWrapper(view);
    }

    public static class ColorExtensions
    {
        public static AColor ToAndroid(this Color self)
            => new AColor((byte)(byte.MaxValue * self.R), (byte)(byte.MaxValue * self.G), (byte)(byte.MaxValue * self.B), (byte)(byte.MaxValue * self.A));
    }
}

namespace Stubs.Forms
{
    // What every renderer does around OnElementChanged: property forwarding, effects, visibility (Forms' VisualElementTracker).
    static class Support
    {
        internal static void Swap(VisualElement old, VisualElement now, PropertyChangedEventHandler handler)
        {
            if (old != null) old.PropertyChanged -= handler;
            if (now != null) now.PropertyChanged += handler;
        }

        /// <summary>
        /// Only visibility and the effect provider are tracked here. The real VisualElementTracker
        /// also keeps the native view's opacity, translation, rotation, scale and input
        /// transparency in step with the element.
        /// </summary>
        internal static void Attach(IEffectControlProvider renderer, AView view, VisualElement old, VisualElement now)
        {
            if (old != null && ((IElementController)old).EffectControlProvider == renderer) ((IElementController)old).EffectControlProvider = null;
            if (now == null) return;
            view.Visibility = now.IsVisible ? ViewStates.Visible : ViewStates.Invisible;
            ((IElementController)now).EffectControlProvider = renderer;
        }

        internal static void Sync(AView view, PropertyChangedEventArgs e, VisualElement element)
        {
            if (element != null && e.PropertyName == VisualElement.IsVisibleProperty.PropertyName)
                view.Visibility = element.IsVisible ? ViewStates.Visible : ViewStates.Invisible;
        }

        internal static void Register(Effect effect, AViewGroup container, AView control)
        {
            if (effect is not Xamarin.Forms.Platform.Android.PlatformEffect platformEffect) return;
            platformEffect.SetContainer(container);
            platformEffect.SetControl(control);
        }
    }

    sealed class FormsWebViewClient : WebViewClient
    {
        readonly WebViewRenderer renderer;
        public FormsWebViewClient(WebViewRenderer renderer) { this.renderer = renderer; }

        public override bool ShouldOverrideUrlLoading(AWebView view, IWebResourceRequest request) => renderer.SendNavigatingCanceled(request.Url.ToString());

        /// <summary>
        /// Navigated always reports success here. On the real platform a load error is reported as
        /// a failure.
        /// </summary>
        public override void OnPageFinished(AWebView view, string url)
        {
            base.OnPageFinished(view, url);
            if (renderer.Element is IWebViewController c)
                c.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url, WebNavigationResult.Success));
        }
    }

    sealed class JavascriptResult : Java.Lang.Object, IValueCallback
    {
        readonly TaskCompletionSource<string> source = new TaskCompletionSource<string>();
        public Task<string> Task => source.Task;
        public void OnReceiveValue(Java.Lang.Object value) => source.TrySetResult(value?.ToString());
    }
}
