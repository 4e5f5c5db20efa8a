/*
 * Compile-time settings shared by the app: a debug switch, two config ids, site URLs, a timeout
 * limit and the display name.
 */
namespace News.Data
{
    public static class Constants
    {
        /// <summary>
        /// ArticlesService reads this switch to pick a remote-config cache expiry of 0 or 3600
        /// seconds.
        /// </summary>
        public const bool IsDebugging = false;
        public const string DMPConfigId_SIT = "lantemex-news-sit";
        public const string DMPConfigId_PRD = "lantemex-news-prd";
        // Related-article links in article HTML: InternalLink + "/open/" + articleId.
        public const string InternalLink = "https://news.lantemex.com/internal";
        public const string NewsWebsiteDomain = "https://news.lantemex.com";
        public const int MaxTimeoutException = 5;
        public const string AppName = "LANTEMEX News";
    }
}
