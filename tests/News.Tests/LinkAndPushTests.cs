/*
 * Drives links, pushes, topic calls and page views into one Device per test and matches its
 * printed log. Launch options such as --open and --push-tap reach the cold-start path, while the
 * same actions given as commands reach the running activity; Phone.After limits a check to the
 * output of the last matching command.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace News.Tests
{
    /// <summary>Deep links, push notifications, topics and page views.</summary>
    public class LinkAndPushTests
    {
        [Fact]
        public void DeepLinkOpensTheArticleAtLaunchAndThroughTheRunningActivity()
        {
            // The first link arrives with the launch and the second while the app runs, so the
            // existing activity must take the second one.
            var screen = Phone.Run("--open https://news.lantemex.com/news/some-article", "screen",
                "open https://news.lantemex.com/amp/sports/match-1", "screen");
            Assert.Contains("page ArticlePage \"Some Article\"", screen);
            Assert.Contains("dat=https://news.lantemex.com/amp/sports/match-1 } -> existing MainActivity", screen);
            // The last screen is the one after the second link, so this title must be the match
            // page's.
            Assert.Contains("page ArticlePage \"Match 1\"", Phone.After(screen, "screen"));
        }

        [Fact]
        public void ReceivedPushIsLoggedAndSentAsOneAppCenterEvent()
        {
            var screen = Phone.Run("", "push title=Hello body=World itemId=42");
            Assert.Contains("[News] Received", screen);
            // Assert.Single fails on zero or several matches, so one push must be tracked exactly
            // once.
            Assert.Single(Regex.Matches(screen, "TrackEvent Received FCM"));
            // Each data pair is printed as 'Key: k Value : v; ' in the order the push command gave
            // them.
            Assert.Matches("FCM Received with token \\S+:APA91b\\S+ Key: title Value : Hello; Key: body Value : World; Key: itemId Value : 42; ", screen);
        }

        [Fact]
        public void TappedPushOpensItsItemAndButtonsAndSwipesReachTheirEvents()
        {
            // The launch tap quotes both pairs so they stay one argument; the request push with id
            // 7 is the one answered with Accept and then dismissed.
            var screen = Phone.Run("--push-tap \"itemId=42 title=Hi\"", "push-tap videoId=abc", "screen",
                "push title=Q body=Ask click_action=request id=7", "notification Accept", "push-dismiss id=7");
            Assert.Contains("categories [message(Reply/Forward), request(Accept/Reject)], channel DefaultChannel", screen);
            Assert.Contains("channel NotificationChannel{DefaultChannel, General, Default}", screen);
            Assert.Contains("page ArticlePage \"Article 42\"", screen);
            Assert.Contains("page VideoPage \"Video\"", screen);
            Assert.Contains("actions=[Accept, Reject]", screen);
            Assert.Contains("[News] Action", screen);
            Assert.Contains("[News] Deleted", screen);
        }

        [Fact]
        public void TopicsAreSubscribedAndUnsubscribed()
        {
            var screen = Phone.Run("", "call INotificationManager.TopicSubscribe news", "call INotificationManager.TopicSubscribe sports",
                "call INotificationManager.TopicUnsubscribe news");
            // The topic list keeps earlier subscriptions across calls, so the second subscribe
            // lists both topics and the unsubscribe leaves sports alone.
            Assert.Contains("subscribed to topic 'sports'; topics: news, sports", screen);
            Assert.Contains("unsubscribed from topic 'news'; topics: sports", screen);
        }

        [Fact]
        public void PageViewsReachKruxInitialisedWithTheProductionConfig()
        {
            var screen = Phone.Run("", "call IKruxManager.TrackPageView Home page=a,b=c user=u");
            Assert.Contains("Krux: initialised with config lantemex-news-prd", screen);
            Assert.Matches("\\[News\\] CDN: s\\d{8},s\\d{8},s\\d{8}", screen);
            // Each comma-separated pair becomes a bundle entry, and a bare value takes the
            // argument's own name: page=a,b=c gives page=a and b=c.
            Assert.Contains("page view 'Home' page=Bundle[{page=a, b=c}] user=Bundle[{user=u}]", screen);
        }

        [Fact]
        public void OnlySectionPathsOpenAnArticleAndOtherLinksLeaveTheAppAsItIs()
        {
            var screen = Phone.Run("", "open https://news.lantemex.com/about/contact", "open https://links.newsapp.example/abc123", "screen",
                "open https://links.newsapp.example/life/x", "screen");
            Assert.Contains("dat=https://news.lantemex.com/about/contact }: opened in the browser", screen);
            Assert.Contains("[News] App link ignored: https://links.newsapp.example/abc123", screen);
            // The text between the first and last '> screen' is the first screen, taken after both
            // ignored links, so the tabbed page must still be showing there.
            var first = screen.IndexOf("> screen");
            Assert.Contains("MainTabbedPage <CustomTabbedPageRenderer>", screen.Substring(first, screen.LastIndexOf("> screen") - first));
            Assert.Contains("page ArticlePage \"X\"", Phone.After(screen, "screen"));
        }

        [Fact]
        public void MissingPushKeysBecomeEmptyAndAnUrlOutsideTheSiteOpensTheBrowserPage()
        {
            var screen = Phone.Run("", "push-tap url=https://news.lantemex.com/news/x", "push-tap url=https://example.org/x", "screen");
            // Keys the tap leaves out print as empty strings and the notification id as 0; only
            // Url has a value.
            Assert.Contains("{\"Action_notification_id\":\"0\",\"Action_notification_tag\":\"\",\"Body\":\"\",\"ItemId\":\"\",\"NotificationArea\":\"\",\"Title\":\"\",\"Url\":\"https://news.lantemex.com/news/x\",\"VideoId\":\"\"}", screen);
            // An on-site url is tracked with its path news/x as the id and link as its source.
            Assert.Contains("page=Bundle[{id=news/x, source=link}]", screen);
            Assert.Contains("page BrowserPage \"https://example.org/x\"", screen);
        }
    }
}
