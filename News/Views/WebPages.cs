/*
 * ArticlePage turns an Article into an HTML page with its own script and gives it to the
 * ExtendedWebView. It wires the web view's commands. Outbrain redirects open the in-app browser.
 * The show, hide and size ad commands create or update Label slots in Extras, keyed by slot id.
 * The script defines the invoke functions and calls the Javascript bridge objects. BrowserPage
 * gives the web view only a URL, and ImagePage shows an image URL on a closable page.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;
using News.Data;
using News.Models;
using Xamarin.Forms;

namespace News.Views
{
    // The native article page: article HTML in an ExtendedWebView, with native ad slots the page script drives.
    public class ArticlePage : WebPage
    {
        readonly Dictionary<string, Label> _ads = new Dictionary<string, Label>();

        public ArticlePage(Article article, string openedFrom)
        {
            Title = article.Title;
            // Read once at construction; the value appears both in the info label and in the
            // analytics event.
            var source = App.IsRelatedArticleOpened ? "related" : "link";
            Header.Text = article.Title;
            Extras.Children.Add(new Label { Text = $"Article {article.Id} ({source}{(string.IsNullOrEmpty(openedFrom) ? "" : " from " + openedFrom)})" });
            Extras.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Children =
            {
                new Button { Text = "A-", Command = new Command(() => Web.FontSize = Vary(-2)) },
                new Button { Text = "A+", Command = new Command(() => Web.FontSize = Vary(2)) },
                new Button { Text = "Reload", Command = new Command(() => Web.IsRefreshCommand = !Web.IsRefreshCommand) },
            } });
            Web.AutomationId = "article";
            Web.Article = article;
            Web.HTMLStringSource = BuildHtml(article);
            // The same markup is kept raw in HTMLStringSource and wrapped here with a base URL so
            // relative links in it resolve; Source is set last.
            Web.ExtendedSource = new HtmlWebViewSource { Html = Web.HTMLStringSource, BaseUrl = App.Dep<IBaseUrl>()?.Get() ?? Constants.NewsWebsiteDomain };
            Web.Source = Web.ExtendedSource;
            Web.OutbrainRedirectCommand = new Command<string>(url => _ = App.NavigationService.OpenBrowserPage(url));
            // Slot creates the label on first use, so show, hide and size may arrive in any order;
            // each change runs through App.OnUi.
            Web.ShowAdCommand = new Command<string>(id => App.OnUi(() => Slot(id).IsVisible = true));
            Web.HideAdCommand = new Command<string>(id => App.OnUi(() => Slot(id).IsVisible = false));
            Web.SizeAdCommand = new Command<AdResize>(r => App.OnUi(() =>
            {
                var slot = Slot(r.From);
                // An MREC gets a 250-high slot, anything else a 50-high banner.
                slot.HeightRequest = r.IsMREC ? 250 : 50;
                slot.Text = $"Ad {r.From}: {(r.IsMREC ? "MREC 300x250" : "banner 320x50")}";
            }));
            App.AnalyticService.TrackPage("Article", new Dictionary<string, string> { ["id"] = article.Id, ["source"] = source });
        }

        /// <summary>
        /// Steps of 2 with a floor of 8: at 9, A- gives 8, not 7.
        /// </summary>
        double Vary(double by) => System.Math.Max(8, Web.FontSize + by);

        Label Slot(string id)
        {
            // A new slot is appended to Extras in first-use order and kept for the page's life.
            if (!_ads.TryGetValue(id, out var slot))
            {
                _ads[id] = slot = new Label { Text = "Ad " + id, AutomationId = "ad-" + id, BackgroundColor = Color.LightGray };
                Extras.Children.Add(slot);
            }
            return slot;
        }

        // The script functions the platform renderer calls, and the bridges the page calls.
        static string BuildHtml(Article a)
        {
            // invokeWebNavigated shows each .ad div and sizes it with "0" appended to its id for
            // data-mrec 1, otherwise "1", so slot1 is sent as "slot10". The fullscreen class hides
            // .ad divs through CSS.
            var html = new StringBuilder(@"<!DOCTYPE html><html><head><meta name=""viewport"" content=""width=device-width, initial-scale=1"">
<style>body{font-family:sans-serif;margin:12px}img,video{max-width:100%}body.fullscreen .ad{display:none}</style>
<script>
var savedY=0;
function invokeUpdateFontsize(n){document.body.style.fontSize=n+'px';}
function invokeResetAllVideo(vertical){document.querySelectorAll('video').forEach(function(v){v.pause();v.currentTime=0;});invokeOrientationChanged(vertical);}
function invokeOrientationChanged(vertical){document.body.classList.toggle('landscape',!vertical);}
function invokeWebNavigated(){document.querySelectorAll('.ad').forEach(function(d){JavascriptShowAd.showAd(d.id);JavascriptSizeAd.sizeAd(d.id+(d.dataset.mrec=='1'?'0':'1'));});}
function invokeSetStickFullscreen(on){document.body.classList.toggle('fullscreen',on);}
function invokeGetScrollY(){savedY=window.scrollY;}
function invokeSetScrollY(){window.scrollTo(0,savedY);}
window.alert=function(m){JavascriptWebAlert.webAlert(String(m));};
document.addEventListener('click',function(e){if(e.target.tagName=='IMG')JavascriptZoomImage.zoomImage(e.target.src);});
document.addEventListener('play',function(){JavascriptToClass.refreshZALBEFEN();},true);
</script></head><body>
");
            // Title and URL are HTML-encoded before insertion; the ad div is a single slot1 marked
            // as MREC.
            html.Append("<h1>").Append(WebUtility.HtmlEncode(a.Title)).Append("</h1>\n");
            if (a.Url != null) html.Append("<p class=\"source\">").Append(WebUtility.HtmlEncode(a.Url)).Append("</p>\n");
            html.Append("<div class=\"ad\" id=\"slot1\" data-mrec=\"1\"></div>\n");
            // Related links are made only for numeric ids: id 7 links to 6 and 8, and id 1 links
            // only to 2 because 0 is skipped.
            if (int.TryParse(a.Id, out var n))
            {
                html.Append("<h2>Related</h2>\n");
                foreach (var id in new[] { n - 1, n + 1 })
                    if (id > 0) html.Append($"<p><a href=\"{Constants.InternalLink}/open/{id}\">Article {id}</a></p>\n");
            }
            // The Outbrain widget gets the encoded article URL, or an empty data-src when the
            // article has no URL.
            html.Append("<div class=\"OUTBRAIN\" data-src=\"").Append(WebUtility.HtmlEncode(a.Url ?? "")).Append("\" data-widget-id=\"AR_1\"></div>\n")
                .Append("<script async src=\"https://widgets.outbrain.com/outbrain.js\"></script>\n</body></html>");
            return html.ToString();
        }
    }

    // The in-app browser: an ExtendedWebView in plain-URL mode.
    public class BrowserPage : WebPage
    {
        public BrowserPage(string url)
        {
            Title = url;
            Header.Text = url;
            Web.AutomationId = "browser";
            // Unlike ArticlePage, no HTML or Source is set here; the page is given only through
            // ExtendedUrl.
            Web.ExtendedUrl = url;
        }
    }

    // A zoomed image from an article.
    public class ImagePage : FullScreenPage
    {
        public ImagePage(string url)
        {
            Title = "Image";
            SetBody(Stack(true, new Label { Text = url }, new Image { Source = url, AutomationId = "image", Aspect = Aspect.AspectFit }));
        }
    }
}
