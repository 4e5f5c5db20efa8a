/*
 * Checks how the app's renderers and effect show in the Device's printed screens and logs. Tests
 * open an article, tap controls and links, call script bridges with js and toggle fullscreen.
 * Scripts then pulls out, in order, the scripts the web views were asked to evaluate after a given
 * command, and Phone.After narrows other checks to the output of the last matching command.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace News.Tests
{
    /// <summary>The app's renderers and effect on screen: web views, video view, tabbed page, small controls.</summary>
    public class RendererTests
    {
        /// <summary>
        /// Deep-link command that opens the article page most tests here start from.
        /// </summary>
        const string Article = "open https://news.lantemex.com/news/some-article";

        // The scripts the web views were asked to run, in order, from the command given on.
        static string[] Scripts(string output, string from) => output.Substring(output.IndexOf("> " + from)).Split('\n')
            .Where(l => l.StartsWith("log: chromium: evaluate: ")).Select(l => l.Substring(25).Trim()).ToArray();

        [Fact]
        public void ArticleWebViewHasItsClientAndBridgesAndRunsThePropertyScripts()
        {
            var screen = Phone.Run("", Article, "screen", "tap A+", "tap Reload", "tap Close");
            Assert.Contains("MediaPlaybackRequiresUserGesture=False SupportMultipleWindows=False} client=ExtendedWebViewClient chrome=FullScreenEnabledWebChromeClient"
                + " bridges=JavascriptToClass,JavascriptZoomImage,JavascriptHideAd,JavascriptShowAd,JavascriptSizeAd,JavascriptWebAlert #article <ExtendedWebViewRenderer>", screen);
            Assert.Matches("web: html \\(\\d+ chars\\) height=[1-9]\\d* ", screen);
            // Four scripts in this order: navigated on load, font size 18 after A+, navigated
            // again after Reload, and a reset of all video after Close.
            Assert.Equal(new[] { "invokeWebNavigated();", "invokeUpdateFontsize(18);", "invokeWebNavigated();", "invokeResetAllVideo(true);" }, Scripts(screen, Article));
            // Close also stops the page from loading; this is checked only in the output after it.
            Assert.Contains("log: chromium: stop loading", Phone.After(screen, "tap Close"));
        }

        [Fact]
        public void ArticleVideoFullscreenShowsTheVideoAndTellsThePageScript()
        {
            var screen = Phone.Run("", Article, "fullscreen on", "screen", "fullscreen off");
            Assert.Contains("[News] Fullscreen video: enter", screen);
            // Carriage returns are removed so the two-line match holds on either line ending.
            Assert.Contains("  ContentView #fullscreen\n    NativeViewWrapper", screen.Replace("\r", ""));
            var scripts = Scripts(screen, "fullscreen on");
            Assert.Contains("invokeGetScrollY();", scripts);
            Assert.Contains("invokeSetStickFullscreen(true);", scripts);
            // Entering fullscreen reads the scroll position and sticks fullscreen; leaving sends
            // only the false form, so no other script may run after it.
            Assert.Equal(new[] { "invokeSetStickFullscreen(false);" }, Scripts(screen, "fullscreen off"));
        }

        [Fact]
        public void ScriptBridgesStopTheRadioZoomTheImageAndDriveTheAdSlots()
        {
            var screen = Phone.Run("", Article, "js JavascriptToClass.refreshZALBEFEN", "js JavascriptShowAd.showAd slot9", "screen",
                "js JavascriptHideAd.hideAd slot9", "js JavascriptWebAlert.webAlert hi", "screen", "js JavascriptZoomImage.zoomImage https://news.lantemex.com/a.jpg", "screen");
            // The refreshZALBEFEN bridge call leads to the Stop log line.
            Assert.Contains("[News] Stop", Phone.After(screen, "js JavascriptToClass"));
            Assert.Contains("label: Ad slot9 #ad-slot9", Phone.After(screen, "js JavascriptShowAd"));
            // Hiding slot9 removes the ad label, so its id is gone from the later screen.
            Assert.DoesNotContain("ad-slot9", Phone.After(screen, "js JavascriptHideAd"));
            Assert.Contains("bridge JavascriptWebAlert.webAlert(hi)", screen);
            Assert.Contains("page ImagePage \"Image\"", Phone.After(screen, "js JavascriptZoomImage"));
            // None of the bridge calls may raise an exception in the renderer or the navigation
            // service.
            Assert.DoesNotContain("Exception in android_ExtendedWebViewRenderer", screen);
            Assert.DoesNotContain("Exception in ViewNavigationService", screen);
        }

        [Fact]
        public void AutoWebViewTakesItsContentHeight()
        {
            var screen = Phone.Run("");
            // At launch the home tab's top story web view holds 150 chars of html and a nonzero
            // height, under its own renderer.
            Assert.Matches("web: html \\(150 chars\\) height=[1-9]\\d* .* client=ExtendedWebViewClient .*#topStory <AutoWebViewAndroidRenderer>", screen);
        }

        [Fact]
        public void InlineVideoLoadsTheTabsVideoAndAnswersItsBridges()
        {
            // The fullscreen bridge passes id/seconds: abc/12.5 opens the page for video abc from
            // 12 s, so the fraction is dropped.
            var screen = Phone.Run("", "tab 1", "screen", "js JavascriptVideoReady.videoReady", "js JavascriptVideoPlaying.videoPlaying",
                "js JavascriptVideoStopped.videoStopped", "js JavascriptFullscreen.videoFullscreen abc/12.5", "screen");
            // Before any bridge call, the tab's view loads its video from 0 s.
            Assert.Contains("CustomVideoView page \"Video a1B2c3D4e5F from 0 s\" #video <CustomYouTubeViewRenderer>", screen);
            Assert.Equal(new[] { "invokePlayVideo()" }, Scripts(screen, "js JavascriptVideoReady"));
            Assert.Contains("[News] Stop", Phone.After(screen, "js JavascriptVideoPlaying"));
            Assert.Contains("CustomVideoView page \"Video abc from 12 s\"", Phone.After(screen, "js JavascriptFullscreen"));
        }

        [Fact]
        public void TabSelectionRefreshesTheTabAndTracksIt()
        {
            var screen = Phone.Run("", "tab 3", "screen");
            var tab = Phone.After(screen, "tab 3");
            // Selecting tab 3 refreshes its episodes, tracks a page view and marks Podcast as the
            // selected tab.
            Assert.Contains("[News] Podcast episodes: 2", tab);
            Assert.Contains("[News] Page view: Podcast", tab);
            Assert.Contains("tabs: News | Video | Radio | *Podcast* | Search", tab);
        }

        [Fact]
        public void SmallRenderersAndTheEffectShowOnTheHomeTab()
        {
            var screen = Phone.Run("", "screen", "tap Business", "wait 1", "tap Close", "screen");
            // Each small renderer prints its own marker, so one screen shows them all.
            Assert.Contains("Search (label mode 1)", screen);
            Assert.Contains("[image button] background=#00000000 #searchButton <CustomImageButtonRenderer>", screen);
            Assert.Contains("CustomAutoScroll content enabled=False #ticker <CustomAutoScrollRenderer>", screen);
            Assert.Contains("progress: 1 filter=#FF7A0500 SRC_IN #progress <CustomProgressBarRenderer>", screen);
            Assert.Contains("list #sections <ExtendedListViewRenderer>:", screen);
            // One tap on a section row opens one browser page, and one Close is back home.
            var tapped = Phone.After(screen, "tap Business");
            Assert.Single(Regex.Matches(tapped, "modal pushed: BrowserPage"));
            Assert.Contains("page HomePage \"News\"", Phone.After(screen, "screen"));
        }

        [Fact]
        public void ArticleLinksGoToArticlesOutbrainTheBrowserOrOutside()
        {
            // Each tap is a link taken from the page showing at that moment, so the order of the
            // taps decides which page is the source.
            var screen = Phone.Run("", Article, "tap https://news.lantemex.com/internal/open/5", "screen",
                "tap https://ad.doubleclick.net/click?x=1", "tap https://paid.outbrain.com/network/redir?p=abc", "screen",
                "tap https://news.lantemex.com/life/story-two", "screen", "tap https://news.lantemex.com/sports/big-match", "screen",
                "tap https://example.com/page", "screen", "tap https://example.com/other");
            // An internal open link with a number becomes a related article whose source is the
            // page it was tapped in.
            Assert.Contains("label: Article 5 (related from https://news.lantemex.com/news/some-article)", Phone.After(screen, "tap https://news.lantemex.com/internal"));
            // The ad click link leaves the app instead of opening a page.
            Assert.Contains("[News] Open outside the app: https://ad.doubleclick.net/click?x=1", screen);
            Assert.Contains("page BrowserPage \"https://paid.outbrain.com/network/redir?p=abc\"", Phone.After(screen, "tap https://paid.outbrain.com"));
            // The page an Outbrain redirect lands on closes the pages and opens in the app.
            var landed = Phone.After(screen, "tap https://news.lantemex.com/life");
            Assert.Contains("modal popped: BrowserPage", landed);
            Assert.Contains("label: Article life/story-two (link)", landed);
            // Each link opened in the app becomes the source of the next link tapped in it:
            // sports/big-match names life/story-two.
            Assert.Contains("label: Article sports/big-match (link from https://news.lantemex.com/life/story-two)", Phone.After(screen, "tap https://news.lantemex.com/sports"));
            // A link outside the site opens a browser page.
            Assert.Contains("page BrowserPage \"https://example.com/page\"", Phone.After(screen, "tap https://example.com/page"));
            // A browser page follows its links itself.
            var other = Phone.After(screen, "tap https://example.com/other");
            Assert.Contains("chromium: load https://example.com/other", other);
            // The browser page loads the link in its own web view, and the app's client does not
            // handle it.
            Assert.DoesNotContain("link handled by client", other);
        }

        [Fact]
        public void SizeAdSplitsTheStatusCharacterOff()
        {
            // sizeAd takes the last character of its argument as a status: slot70 gives slot7 with
            // MREC 300x250, slot31 gives slot3 with banner 320x50, and the call with no argument
            // ends in a logged exception.
            var screen = Phone.Run("", Article, "js JavascriptSizeAd.sizeAd slot70", "js JavascriptSizeAd.sizeAd slot31", "js JavascriptSizeAd.sizeAd", "screen");
            Assert.Contains("label: Ad slot7: MREC 300x250 #ad-slot7", screen);
            Assert.Contains("label: Ad slot3: banner 320x50 #ad-slot3", screen);
            Assert.Contains("[News] Exception in android_ExtendedWebViewRenderer.sizeAd", screen);
        }

        [Fact]
        public void VideoPlayPauseStopAndHidingRunTheirScripts()
        {
            // The videoId push opens a second video view over the tab, and its Close comes before
            // the late ready signal.
            var screen = Phone.Run("", "tab 1", "tap Play", "tap Play", "tap Pause", "tap Play", "tap Stop", "push-tap videoId=xyz", "tap Close",
                "js JavascriptVideoReady.videoReady", "tap Play");
            // Play true, Play false (pauses), Pause, unpause, Stop (pauses); closing hides the view. The closed view's
            // late ready signal is ignored, and the tab's own video then unstops and plays.
            Assert.Equal(new[] { "invokePlayVideo()", "invokePauseVideo()", "invokePauseVideo()", "invokePlayVideo()", "invokePauseVideo()", "invokeStopVideo()",
                "invokePauseVideo()", "invokePlayVideo()" }, Scripts(screen, "tap Play"));
            // The ignored ready signal on the closed view must not crash the app.
            Assert.DoesNotContain("FATAL EXCEPTION", screen);
        }
    }
}
