/*
 * App is the Xamarin.Forms application. It builds the static services, and on start it refreshes
 * remote config, loads episodes, refreshes the main page and opens any pending push. Deep links
 * and push payloads are checked against the app-link host, the website host and the section list,
 * then opened as article, browser or video pages. Audio commands set shared flags under a lock,
 * call the platform IAudioStreaming from DependencyService, and refresh the mini player on the
 * main thread. Screen size, audio flags and the pending push are static state shared by every
 * caller.
 */
using System;
using System.Linq;
using News.Data;
using News.Models;
using News.Renderers;
using News.Services;
using Xamarin.Forms;

namespace News
{
    public class App : Application
    {
        // Site sections of MainActivity's intent filter (each also under /amp/).
        internal static readonly string[] Sections = { "business", "classified-odd", "entertainment", "life", "news", "overseas", "sports", "spotlight", "video" };
        /// <summary>
        /// Accepted by IsPathDeeplinkApproved next to the website host, and also sent out of the
        /// web view by IsLinkingToApp.
        /// </summary>
        internal const string AppLinkHost = "links.newsapp.example";
        /// <summary>
        /// Seconds added to or taken from AudioService.Position by SeekBy.
        /// </summary>
        const int SeekStep = 15;
        /// <summary>
        /// Makes each grouped flag update in Play, Pause and Stop happen as one step.
        /// </summary>
        static readonly object _audioGate = new object();
        /// <summary>
        /// Both stay 0 until the first SetScreenSize, which uses that to detect its first call.
        /// </summary>
        static double _width, _height;
        /// <summary>
        /// A push waiting to be routed; RouteNotification clears it once it acts on it.
        /// </summary>
        static FCMRemoteNotificationDto _notification;

        /// <summary>
        /// The static services are assigned before MainPage is created, so the static helpers find
        /// them set.
        /// </summary>
        public App()
        {
            NavigationService = new ViewNavigationService();
            AudioService = new AudioService();
            SpeechService = new SpeechService();
            ArticlesService = new ArticlesService();
            AdService = new AdService();
            VideoService = new VideoService();
            AnalyticService = new AnalyticService();
            MainPage = new MainTabbedPage();
        }

        /// <summary>
        /// Being async void, any failure here, the awaited refresh included, is caught and logged,
        /// and the remaining steps are skipped.
        /// </summary>
        protected override async void OnStart()
        {
            try
            {
                var config = Dep<IRemoteConfig>();
                // A missing config only skips the refresh; episodes, content and notification
                // still follow.
                if (config != null) await config.Refresh();
                Log("Remote config refreshed");
                AudioService.LoadEpisodes();
                OnUi(() => (MainPage as MainTabbedPage)?.RefreshContent());
                // A push set before the main page or NavigationService existed is still pending
                // and gets opened here.
                RouteNotification();
            }
            catch (Exception ex) { ExceptionDescription("App", "OnStart", ex); }
        }

        /// <summary>
        /// Only approved links open an article; anything else, a null uri included, is only logged.
        /// </summary>
        protected override void OnAppLinkRequestReceived(Uri uri)
        {
            var url = uri?.ToString();
            if (url != null && IsPathDeeplinkApproved(url) && ArticleIdFromUrl(url) != "")
            {
                Log("App link: " + url);
                OpenArticlePage(ArticleIdFromUrl(url), PagesType.ArticlePage, url);
            }
            else
            {
                Log("App link ignored: " + url);
            }
        }

        #region platform, logging
        public static bool IsAndroid { get; set; }
        public static bool IsiOS { get; set; }
        public static bool IsTabletMode { get; set; }
        public static bool IsPhoneMode { get; set; }
        public static bool IsRelatedArticleOpened { get; set; }
        public static int DZZMIconMinusHeight { get; set; }

        public static ViewNavigationService NavigationService { get; private set; }
        public static AudioService AudioService { get; private set; }
        public static SpeechService SpeechService { get; private set; }
        public static ArticlesService ArticlesService { get; private set; }
        public static AdService AdService { get; private set; }
        public static VideoService VideoService { get; private set; }
        public static AnalyticService AnalyticService { get; private set; }

        public static void Log(string message) => Console.WriteLine("[News] " + message);

        /// <summary>
        /// A null exception logs empty type and message because of the ?. operators.
        /// </summary>
        public static void ExceptionDescription(string pageName, string methodOrDescription, Exception ex) =>
            Log($"Exception in {pageName}.{methodOrDescription}: {ex?.GetType().Name}: {ex?.Message}");

        internal static T Dep<T>() where T : class => DependencyService.Get<T>();

        // Runs UI work on the main thread (inline when already there) and logs what it throws.
        internal static void OnUi(Action action)
        {
            // Wraps the action so a throw is logged whether it runs inline or later on the main
            // thread.
            void Run()
            {
                try { action(); }
                catch (Exception ex) { ExceptionDescription("App", "OnUi", ex); }
            }
            // Off the main thread the work is queued and OnUi returns before it runs.
            if (Device.IsInvokeRequired) Device.BeginInvokeOnMainThread(Run); else Run();
        }
        #endregion

        #region screen size and orientation
        /// <summary>
        /// A square screen counts as vertical, and so does the unset 0 by 0 size.
        /// </summary>
        public static bool IsVerticalMode => _height >= _width;
        public static double DeviceWidth() => _width;
        public static double DeviceHeight() => _height;

        // Called by MainTabbedPage.OnSizeAllocated; returns true when the orientation changed.
        internal static bool SetScreenSize(double width, double height)
        {
            // Example: the first call 400x800 returns false; a later 800x400 finds wasVertical
            // true and now false, so it returns true.
            bool first = _width == 0 && _height == 0, wasVertical = IsVerticalMode;
            _width = width;
            _height = height;
            return !first && wasVertical != IsVerticalMode;
        }

        public static void IsOrientationChanged(bool value)
        {
            if (Current?.MainPage is CustomTabbedPage page)
            {
                // Writing false first means the page's setter runs a false-to-true change even
                // when the flag was already true.
                if (value && page.IsOrientationChanged) page.IsOrientationChanged = false;
                page.IsOrientationChanged = value;
            }
        }
        #endregion

        #region push notification
        public static FCMRemoteNotificationDto FCMRemoteNotification
        {
            get => _notification;
            // Routes at once; if the app is not ready the push stays pending for OnStart.
            set { _notification = value; RouteNotification(); }
        }

        // Opens what a tapped push points at (article for ItemId/Url, video for VideoId), then clears it.
        static void RouteNotification()
        {
            var n = _notification;
            if (n == null || Current?.MainPage == null || NavigationService == null) return;
            // Cleared before navigating, so one stored push is opened once.
            _notification = null;
            Log("Push opened: " + Newtonsoft.Json.JsonConvert.SerializeObject(n));
            var id = n.ItemId;
            // ItemId wins; the Url gives an id only when approved, so an unapproved Url falls
            // through to OpenInAppUrl and opens in the browser page.
            if (string.IsNullOrEmpty(id) && !string.IsNullOrEmpty(n.Url) && IsPathDeeplinkApproved(n.Url)) id = ArticleIdFromUrl(n.Url);
            if (!string.IsNullOrEmpty(id)) OpenArticlePage(id, PagesType.ArticlePage, n.Url);
            else if (!string.IsNullOrEmpty(n.Url)) OpenInAppUrl(n.Url, null);
            // Checked separately, so a push with both an article and a VideoId opens both.
            if (!string.IsNullOrEmpty(n.VideoId)) _ = NavigationService.OpenVideoPage(n.VideoId);
        }
        #endregion

        #region links
        public static bool IsPathDeeplinkApproved(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || (uri.Scheme != "https" && uri.Scheme != "http")) return false;
            var host = uri.Host.ToLowerInvariant();
            // Constants.NewsWebsiteDomain must be an absolute URI, otherwise new Uri throws here.
            if (host != AppLinkHost && host != new Uri(Constants.NewsWebsiteDomain).Host) return false;
            var path = uri.AbsolutePath;
            return Sections.Any(s => path.StartsWith("/" + s + "/") || path.StartsWith("/amp/" + s + "/"));
        }

        // Links that must leave the web view for another app: other schemes, stores, the app-link host.
        public static bool IsLinkingToApp(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri)) return false;
            var scheme = uri.Scheme.ToLowerInvariant();
            if (scheme == "about" || scheme == "data" || scheme == "javascript" || scheme == "blob" || scheme == "file") return false;
            if (scheme != "http" && scheme != "https") return true;
            var host = uri.Host.ToLowerInvariant();
            return host == "play.google.com" || host == "apps.apple.com" || host == AppLinkHost;
        }

        public static bool IsAds(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri)) return false;
            var host = uri.Host.ToLowerInvariant();
            return new[] { "doubleclick.net", "googleadservices.com", "googlesyndication.com", "adservice.google.com" }
                .Any(h => host == h || host.EndsWith("." + h));
        }

        public static void OpenUrl(string url)
        {
            Log("Open outside the app: " + url);
            // A URL that does not parse is only logged.
            if (Uri.TryCreate(url, UriKind.Absolute, out var uri)) OnUi(() => Device.OpenUri(uri));
        }

        public static void OpenInAppUrl(string url, Article article)
        {
            if (IsPathDeeplinkApproved(url))
                OpenArticlePage(ArticleIdFromUrl(url), PagesType.ArticlePage, ArticlesService.GetArticleUrl(article));
            else
                _ = NavigationService.OpenBrowserPage(url);
        }

        public static void OpenArticlePage(string articleId, PagesType pageType, string url) =>
            _ = NavigationService.OpenArticlePage(articleId, url);

        // "https://news.lantemex.com/amp/news/x" -> "news/x".
        internal static string ArticleIdFromUrl(string url)
        {
            var path = new Uri(url).AbsolutePath.Trim('/');
            return path.StartsWith("amp/") ? path.Substring(4) : path;
        }
        #endregion

        #region audio
        public static bool IsAudioStreamOn { get; set; }
        public static bool IsAudioStreamHalted { get; set; }
        public static bool IsAudioFocusLossTransient { get; set; }
        public static bool IsAudioStreamDone { get; set; }
        public static bool AndroidHeadsetRemoteEnabled { get; set; }

        /// <summary>
        /// Resolved on every access; StopAudioStream keeps one instance so Stop and
        /// RemoveNotification reach the same player.
        /// </summary>
        static IAudioStreaming Player => Dep<IAudioStreaming>();

        public static void PlayAudioStream()
        {
            lock (_audioGate)
            {
                IsAudioStreamOn = true;
                IsAudioStreamHalted = false;
                IsAudioStreamDone = false;
                AndroidHeadsetRemoteEnabled = true;
            }
            // A null CurrentTrack is logged as the live stream.
            Log("Play " + (AudioService.CurrentTrack?.CleanTitle ?? "live stream"));
            Player?.Play(AudioService.CurrentTrack);
            // The lambda flips IsPlay, so the page sees a change on every play rather than a fixed
            // value.
            MiniPlayer(p => p.IsPlay = !p.IsPlay);
        }

        public static void PauseAudioStream()
        {
            // Pausing does nothing while the stream is off.
            if (!IsAudioStreamOn) return;
            lock (_audioGate)
            {
                IsAudioStreamHalted = true;
                AndroidHeadsetRemoteEnabled = true;
            }
            Log("Pause");
            Player?.Pause();
            // A null action skips the page property and only refreshes the icon and pages.
            MiniPlayer(null);
        }

        public static void PlayPauseAudioStream()
        {
            // Plays when the stream is off or halted, otherwise pauses.
            if (!IsAudioStreamOn || IsAudioStreamHalted) PlayAudioStream(); else PauseAudioStream();
        }

        // A non-null track is the episode that has just finished.
        public static void StopAudioStream(Track track = null)
        {
            lock (_audioGate)
            {
                IsAudioStreamOn = false;
                IsAudioStreamHalted = false;
            }
            Log(track != null ? "Stop: episode ended: " + track.CleanTitle : "Stop");
            // Only a finished episode rewinds to 0; a plain stop keeps the position.
            if (track != null) AudioService.Position = 0;
            var player = Player;
            player?.Stop();
            player?.RemoveNotification();
            MiniPlayer(p => p.IsStop = !p.IsStop);
        }

        public static void NextAudioStream(Track current) => SkipAudioStream(current, 1);
        public static void PrevAudioStream(Track current) => SkipAudioStream(current, -1);

        static void SkipAudioStream(Track current, int step)
        {
            var track = AudioService.Neighbour(current, step);
            // Past either end of the list nothing changes apart from the log line.
            if (track == null)
            {
                Log(step > 0 ? "No next episode" : "No previous episode");
                return;
            }
            AudioService.PlayTrack(track);
        }

        public static void RewindAudioStream() => SeekBy(-SeekStep);
        public static void ForwardAudioStream() => SeekBy(SeekStep);

        static void SeekBy(int seconds)
        {
            var track = AudioService.CurrentTrack;
            if (track == null || !IsAudioStreamOn) return;
            // Example: at 10 s a rewind gives max(0, -5) = 0; at 95 s of a 100 s track a forward
            // gives 110, cut to 100; a duration of 0 or less leaves no upper cut.
            var pos = Math.Max(0, AudioService.Position + seconds);
            if (track.Duration > 0) pos = Math.Min(pos, track.Duration);
            AudioService.SeekTo(pos);
        }

        public static void EmptiedAudioStream() => Player?.EmptiedPlayer();

        // Each player tick (position in seconds): a position past 0 ends a buffering state still shown.
        public static void CheckAudioStreamIfStillLoading(int seconds)
        {
            // Only clears buffering, it never starts it.
            if (seconds > 0 && NavigationService.IsBuffering) NavigationService.OnAudioStreamBuffering(false);
        }

        public static AudioLiveStream GetAudioLiveStream() =>
            Dep<IRemoteConfig>()?.GetNonAsyncRemoteObject<AudioLiveStream>(AudioService.LiveStreamKey);

        public static string GetFloatingDZZM()
        {
            var track = AudioService.CurrentTrack;
            // Artwork when the thumbnail is unique, else SmallThumbnail; an empty result falls
            // back to the live stream logo, then to "".
            var url = track == null ? null : track.IsThumbnailUnique ? track.Artwork : track.SmallThumbnail;
            return string.IsNullOrEmpty(url) ? GetAudioLiveStream()?.logo ?? "" : url;
        }

        // Raises a mini-player property on the main page (if any), then refreshes the player icon and pages.
        internal static void MiniPlayer(Action<CustomTabbedPage> raise) => OnUi(() =>
        {
            if (raise != null && Current?.MainPage is CustomTabbedPage page)
            {
                raise(page);
                AudioService.MiniPlayerReady = true;
            }
            AudioService.SendPlayPause();
            // The play button is hidden while buffering.
            AudioService.SendButtonVisible(!NavigationService.IsBuffering);
            NavigationService.UpdateUILivePage();
        });
        #endregion
    }
}
