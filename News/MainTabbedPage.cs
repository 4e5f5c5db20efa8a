/*
 * Builds the five tab pages once and keeps them for the page's lifetime. Each real size change
 * goes to App.SetScreenSize, and a reported change is passed to App and to the navigation service.
 * While fullscreen video plays on a phone, MessagingCenter messages lock the platform orientation,
 * then free it after the first landscape layout. A tab click stops the video tab's player when the
 * user leaves it, then logs the new page.
 */
using News.Renderers;
using News.Views;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using AndroidPlatform = Xamarin.Forms.PlatformConfiguration.Android;

namespace News
{
    // The app's main page: bottom tabs, and the phone-orientation messages for fullscreen video.
    public class MainTabbedPage : CustomTabbedPage
    {
        /// <summary>
        /// _unlocked limits "androidPhoneUnspecified" to one send per fullscreen entry.
        /// SetFullScreen resets it each time.
        /// </summary>
        bool _fullScreen, _unlocked;
        Page _lastTab;

        internal HomePage Home { get; } = new HomePage();
        internal VideoPage Video { get; } = new VideoPage(false) { Title = "Video" };
        internal RadioPage Radio { get; } = new RadioPage();
        internal PodcastPage Podcast { get; } = new PodcastPage();
        internal SearchPage Search { get; } = new SearchPage();

        public MainTabbedPage()
        {
            // Puts the tab bar at the bottom on Android.
            On<AndroidPlatform>().SetToolbarPlacement(ToolbarPlacement.Bottom);
            Effects.Add(new NoShiftEffect());
            Children.Add(Home);
            Children.Add(Video);
            Children.Add(Radio);
            Children.Add(Podcast);
            Children.Add(Search);
            // Home is the first child added, so it counts as the tab shown before any click.
            _lastTab = Home;
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // Early layout passes can report zero sizes, and these are ignored.
            if (width <= 0 || height <= 0) return;
            if (App.SetScreenSize(width, height))
            {
                App.Log($"Orientation: {(App.IsVerticalMode ? "vertical" : "horizontal")} {width}x{height}");
                App.IsOrientationChanged(true);
                App.NavigationService.OrientationChanged();
            }
            // Once fullscreen video has turned the phone sideways, let the user rotate freely.
            if (_fullScreen && !_unlocked && !App.IsVerticalMode)
            {
                _unlocked = true;
                MessagingCenter.Send(this, "androidPhoneUnspecified");
            }
        }

        // Fullscreen video entered or left (from the video and web views' fullscreen commands).
        internal void SetFullScreen(bool isFullScreen)
        {
            // The state is recorded on every device, while the orientation messages below are only
            // sent on phones.
            _fullScreen = isFullScreen;
            _unlocked = false;
            if (!App.IsPhoneMode) return;
            // The orientation lock is sent before the fullscreen flag. Entering fullscreen sends
            // horizontal plus true, and leaving sends vertical plus false.
            MessagingCenter.Send(this, isFullScreen ? "androidPhoneHorizontal" : "androidPhoneVertical");
            MessagingCenter.Send(this, "androidPhoneFullscreen", isFullScreen);
        }

        internal void RefreshContent()
        {
            Radio.Refresh();
            Podcast.Refresh();
        }

        internal void RefreshCurrentTab()
        {
            // The podcast tab first reloads the episode list from remote config, so its refresh
            // shows the current list.
            if (CurrentPage == Radio) Radio.Refresh();
            else if (CurrentPage == Podcast) { App.AudioService.LoadEpisodes(); Podcast.Refresh(); }
            // Posted so the video view's renderer exists when its id is loaded.
            else if (CurrentPage == Video) Device.BeginInvokeOnMainThread(Video.LoadOnce);
        }

        internal void TabClicked()
        {
            // _lastTab holds the tab shown before this click and CurrentPage the one shown now.
            // Moving from Video to any other tab stops its player.
            if (_lastTab == Video && CurrentPage != Video) Video.Video.Stop = true;
            _lastTab = CurrentPage;
            // The title is read null-safely, so a missing CurrentPage logs a null screen name.
            App.AnalyticService.TrackPage(CurrentPage?.Title);
        }
    }
}
