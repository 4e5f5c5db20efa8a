/*
 * Plain data types for a push payload, a podcast track, the live stream, force-update settings, an
 * ad resize and an article. Track is the only type with logic, a derived display title.
 */
using System.Net;

namespace News.Models
{
    // Payload of a tapped push; MainApplication fills every field ("" when the key is missing).
    public class FCMRemoteNotificationDto
    {
        public string Action_notification_id { get; set; }
        public string Action_notification_tag { get; set; }
        public string Body { get; set; }
        public string ItemId { get; set; }
        public string NotificationArea { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public string VideoId { get; set; }
    }

    // A podcast episode (remote config "podcast_episodes" is a JSON list of these).
    public class Track
    {
        public string Title { get; set; }
        public string Show { get; set; }
        public string StreamUrl { get; set; }
        public int Duration { get; set; }
        public bool IsThumbnailUnique { get; set; }
        public string Artwork { get; set; }
        public string SmallThumbnail { get; set; }

        // Title without HTML entities and without a leading "Show:" / "Show -" prefix.
        public string CleanTitle
        {
            get
            {
                // Entities are decoded and whitespace trimmed before the comparison, so an encoded
                // title can still match Show.
                var t = WebUtility.HtmlDecode(Title ?? "").Trim();
                // StartsWith(string) compares with the current culture.
                if (!string.IsNullOrEmpty(Show) && t.StartsWith(Show))
                {
                    // For example, Title "Show: Episode 1" with Show "Show" leaves rest as ":
                    // Episode 1".
                    var rest = t.Substring(Show.Length).TrimStart();
                    // A '|' separator is also accepted. Without a separator the full title is
                    // kept, so "Showtime" with Show "Show" stays "Showtime".
                    if (rest.StartsWith(":") || rest.StartsWith("-") || rest.StartsWith("|")) t = rest.Substring(1).Trim();
                }
                return t;
            }
        }
    }

    // The live (TeleRadyo) stream (remote config "audio_live_stream").
    public class AudioLiveStream
    {
        public string url { get; set; }
        public string name { get; set; }
        public string artist { get; set; }
        public string artwork { get; set; }
        public string logo { get; set; }
        public string banner { get; set; }
    }

    public class UpdateConfigurePlatform
    {
        /// <summary>
        /// IRemoteConfig.GetForceUpdate returns this type.
        /// </summary>
        public bool shouldForceUpdate { get; set; }
        public bool shouldAllowToSkip { get; set; }
        public bool isExceptionEnabled { get; set; }
        public int build { get; set; }
        public string shouldNotForceLevel { get; set; }
        public string version { get; set; }
        public string title { get; set; }
        public string text { get; set; }
        public string storeUrl { get; set; }
    }

    public class AdResize
    {
        public string From { get; set; }
        public bool IsMREC { get; set; }
    }

    public class Article
    {
        /// <summary>
        /// ArticlesService.GetArticle fills these fields. Url stays null when the id has no '/'.
        /// </summary>
        public string Id { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
    }

    public enum PagesType { ArticlePage }

    /// <summary>
    /// ScreenName.Home is the default screen in AnalyticService.SetPodcastFA.
    /// </summary>
    public enum ScreenName { Home }
}
