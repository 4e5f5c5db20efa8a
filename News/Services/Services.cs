/*
 * Small services reached through App. SpeechService keeps the last voice result and shows it
 * through Display on the UI thread. ArticlesService turns an id into an Article, which
 * ViewNavigationService.OpenArticlePage uses. AdService checks a URL's host. VideoService builds
 * the YouTube iframe page for the video view, and AnalyticService logs events and forwards page
 * views to the platform tracker.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Web;
using News.Data;
using News.Models;
using Xamarin.Forms;

namespace News.Services
{
    // Platform services used by shared code (implemented in News.Droid.Helpers).
    public interface IKruxManager
    {
        /// <summary>
        /// AnalyticService.TrackPage passes both maps non-null.
        /// </summary>
        void TrackPageView(string screenName, IDictionary<string, string> pageAttributes, IDictionary<string, string> userAttributes);
    }

    public interface INotificationManager
    {
        void TopicSubscribe(string topic);
        void TopicUnsubscribe(string topic);
    }

    // Hands a voice-search result to the search tab.
    public class SpeechService
    {
        /// <summary>
        /// LastText keeps the result even when no Display handler is set.
        /// </summary>
        public string LastText { get; private set; }
        internal Action<string> Display { get; set; }

        public void DisplaySpeechText(string text)
        {
            LastText = text;
            App.Log("Speech: " + text);
            App.OnUi(() => Display?.Invoke(text));
        }
    }

    public class ArticlesService
    {
        // Remote-config fetch cache expiration, in seconds (must not read remote config itself).
        public Task<int> GetRemoteExpiration() => Task.FromResult(Constants.IsDebugging ? 0 : 3600);

        /// <summary>
        /// A null article gives a null URL.
        /// </summary>
        public string GetArticleUrl(Article article) => article?.Url;

        // An article id is a site path ("news/some-story") or a number (a push's itemId).
        public Article GetArticle(string id)
        {
            // Slashes are trimmed from both ends, and null becomes "". LastIndexOf returns -1 when
            // there is no '/', so the slug is the whole id.
            id = (id ?? "").Trim('/');
            var slug = id.Substring(id.LastIndexOf('/') + 1);
            // "/news/some-story/" gives the slug "some-story" and the title "Some Story". "12345"
            // gives "Article 12345". A number too large for int is title-cased instead.
            var title = int.TryParse(slug, out _) ? "Article " + slug : CultureInfo.InvariantCulture.TextInfo.ToTitleCase(slug.Replace('-', ' '));
            // Only path ids get a site URL, such as NewsWebsiteDomain + "/news/some-story".
            // Numeric ids and "" get null.
            return new Article { Id = id, Title = title, Url = id.Contains("/") ? Constants.NewsWebsiteDomain + "/" + id : null };
        }
    }

    public class AdService
    {
        public bool IsOutbrainUrl(string url)
        {
            // Relative or malformed URLs return false.
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri)) return false;
            var host = uri.Host.ToLowerInvariant();
            // The host must match exactly or end with ".outbrain.com", so "notoutbrain.com" fails.
            return host == "outbrain.com" || host.EndsWith(".outbrain.com");
        }
    }

    public class VideoService
    {
        // YouTube iframe-API page for CustomVideoView (script contract: invokePlayVideo/PauseVideo/StopVideo/
        // GetCurrentTime; bridges JavascriptVideoPlaying/Stopped/Ready and JavascriptFullscreen "id/seconds").
        public HtmlWebViewSource GetYouTubeIFrame(string videoId, bool autoplay, double startSeconds)
        {
            // The start time is truncated to whole seconds and written with invariant digits, so
            // 83.9 becomes "83".
            var start = ((int)startSeconds).ToString(CultureInfo.InvariantCulture);
            // videoId is HTML-encoded in the title and JavaScript-string-encoded inside the quoted
            // script variable. The fullscreen handler sends "id/seconds" using the player's
            // current time.
            var html = @"<!DOCTYPE html><html><head><meta name=""viewport"" content=""width=device-width, initial-scale=1"">
<title>Video " + HttpUtility.HtmlEncode(videoId ?? "") + " from " + start + @" s</title>
<style>body{margin:0;background:#000}#player{position:absolute;width:100%;height:100%}</style></head><body>
<div id=""player""></div>
<script src=""https://www.youtube.com/iframe_api""></script>
<script>
var player, videoId='" + HttpUtility.JavaScriptStringEncode(videoId ?? "") + @"';
function onYouTubeIframeAPIReady(){player=new YT.Player('player',{videoId:videoId,playerVars:{autoplay:" + (autoplay ? 1 : 0) + @",start:" + start + @",playsinline:1,fs:0,rel:0},
 events:{onReady:function(){JavascriptVideoReady.videoReady();},onStateChange:function(e){
  if(e.data==YT.PlayerState.PLAYING)JavascriptVideoPlaying.videoPlaying();
  else if(e.data==YT.PlayerState.PAUSED||e.data==YT.PlayerState.ENDED)JavascriptVideoStopped.videoStopped();}}});}
function invokePlayVideo(){if(player)player.playVideo();}
function invokePauseVideo(){if(player)player.pauseVideo();}
function invokeStopVideo(){if(player)player.stopVideo();}
function invokeGetCurrentTime(){return player?player.getCurrentTime():0;}
document.addEventListener('fullscreenchange',function(){if(document.fullscreenElement)JavascriptFullscreen.videoFullscreen(videoId+'/'+invokeGetCurrentTime());});
</script></body></html>";
            return new HtmlWebViewSource { Html = html, BaseUrl = Constants.NewsWebsiteDomain };
        }
    }

    public class AnalyticService
    {
        /// <summary>
        /// This only writes a log line.
        /// </summary>
        public void SetPodcastFA(string title, string show, string streamUrl, ScreenName screen = ScreenName.Home) =>
            App.Log($"FA podcast_play: title={title} show={show} url={streamUrl} screen={screen}");

        // Page view, sent to Krux through the platform (both attribute maps must be non-null).
        public void TrackPage(string screenName, IDictionary<string, string> pageAttributes = null)
        {
            App.Log("Page view: " + screenName);
            // A missing tracker service is skipped, and a tracker exception is logged rather than
            // thrown to the caller.
            try { App.Dep<IKruxManager>()?.TrackPageView(screenName, pageAttributes ?? new Dictionary<string, string>(), new Dictionary<string, string>()); }
            catch (Exception ex) { App.ExceptionDescription("AnalyticService", "TrackPage", ex); }
        }
    }
}
