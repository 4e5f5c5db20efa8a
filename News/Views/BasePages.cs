/*
 * Shared bases for pages that can cover their body with a native fullscreen view. FullScreenPage
 * puts the body and a hidden black overlay in one grid. A control gets EnterFullScreenCommand and
 * hands a view to it; the overlay shows that view, and the status bar and tab bar are told to go
 * fullscreen. ExitFullScreenCommand undoes all of this. WebPage builds on it: an ExtendedWebView
 * wired to those commands, under a header, a loading indicator and an Extras area.
 */
using System.Windows.Input;
using News.Controls;
using News.Models;
using Xamarin.Forms;

namespace News.Views
{
    // A page that can show a native fullscreen video view over its body.
    public class FullScreenPage : ContentPage
    {
        readonly ContentView _fullScreen = new ContentView { IsVisible = false, BackgroundColor = Color.Black, AutomationId = "fullscreen" };

        /// <summary>
        /// A new Command is created on each read, but every instance calls the same
        /// EnterFullScreen, so any of them works.
        /// </summary>
        protected ICommand EnterFullScreenCommand => new Command<View>(EnterFullScreen);
        protected ICommand ExitFullScreenCommand => new Command(ExitFullScreen);

        protected void SetBody(View body)
        {
            var grid = new Grid();
            grid.Children.Add(body);
            // Added after the body in the same grid cell, so the overlay is drawn above it when
            // visible.
            grid.Children.Add(_fullScreen);
            Content = grid;
        }

        protected virtual void OnClose() { }

        protected StackLayout Stack(bool closable, params View[] views)
        {
            var stack = new StackLayout { Padding = 8 };
            // OnClose runs before CloseTop, so a subclass can stop its content while the page is
            // still attached; the task from CloseTop is discarded.
            if (closable) stack.Children.Add(new Button { Text = "Close", Command = new Command(() => { OnClose(); _ = App.NavigationService.CloseTop(); }) });
            foreach (var v in views) stack.Children.Add(v);
            return stack;
        }

        void EnterFullScreen(View view)
        {
            App.Log("Fullscreen video: enter");
            _fullScreen.Content = view;
            _fullScreen.IsVisible = true;
            // A missing status bar service or a main page that isn't MainTabbedPage is skipped
            // through the null checks.
            App.Dep<IStatusBar>()?.hide();
            (Application.Current?.MainPage as MainTabbedPage)?.SetFullScreen(true);
        }

        void ExitFullScreen()
        {
            App.Log("Fullscreen video: exit");
            _fullScreen.Content = null;
            _fullScreen.IsVisible = false;
            App.Dep<IStatusBar>()?.show();
            (Application.Current?.MainPage as MainTabbedPage)?.SetFullScreen(false);
        }
    }

    // A modal page around an ExtendedWebView, with a loading indicator and a close button.
    public class WebPage : FullScreenPage
    {
        readonly ActivityIndicator _loading = new ActivityIndicator { AutomationId = "loading" };
        protected readonly Label Header = new Label { FontAttributes = FontAttributes.Bold };
        protected readonly StackLayout Extras = new StackLayout();
        public ExtendedWebView Web { get; } = new ExtendedWebView { HeightRequest = 400, VerticalOptions = LayoutOptions.FillAndExpand };

        public WebPage()
        {
            Web.EnterFullScreenCommand = EnterFullScreenCommand;
            Web.ExitFullScreenCommand = ExitFullScreenCommand;
            // Both navigation callbacks go through App.OnUi, and the chained assignment keeps
            // IsRunning and IsVisible equal.
            Web.NavigatingCommand = new Command(() => App.OnUi(() => _loading.IsRunning = _loading.IsVisible = true));
            Web.NavigatedCommand = new Command(() => App.OnUi(() => _loading.IsRunning = _loading.IsVisible = false));
            SetBody(Stack(true, Header, _loading, Extras, Web));
        }

        protected override void OnClose()
        {
            // Called by the Close button before CloseTop, so the web view gets these flags while
            // it is still on screen.
            Web.IsStopLoading = true;
            Web.IsAllVideosReset = true;
        }
    }
}
