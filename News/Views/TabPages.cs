/*
 * Tab pages. ActionList is a ListView of strings whose rows map by index to actions. Home, Podcast
 * and Search each fill one with labels and lambdas. A section row opens the in-app browser on that
 * section's URL. An episode row plays the episode and opens the live page. Radio and Podcast read
 * their data when built and expose Refresh for later updates. Search runs on the search box
 * command or on text that arrives through App.SpeechService.Display.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using News.Controls;
using News.Data;
using News.Models;
using Xamarin.Forms;

namespace News.Views
{
    // A list of strings; selecting a row runs that row's action.
    class ActionList : ListView
    {
        /// <summary>
        /// Parallel to ItemsSource: action i belongs to row i, and SetItems replaces both together.
        /// </summary>
        List<Action> _actions = new List<Action>();

        public ActionList(string automationId)
        {
            AutomationId = automationId;
            ItemSelected += (s, e) =>
            {
                if (e.SelectedItem == null) return;
                // Without a SelectedItemIndex the text is looked up, and IndexOf returns the first
                // equal string, so with duplicate texts the first such row's action runs.
                var i = e.SelectedItemIndex >= 0 ? e.SelectedItemIndex : (ItemsSource as List<string>)?.IndexOf(e.SelectedItem as string) ?? -1;
                var action = i >= 0 && i < _actions.Count ? _actions[i] : null;
                // Clearing first lets the same row be picked again; the resulting ItemSelected
                // with null is dropped by the check above.
                SelectedItem = null;
                action?.Invoke();
            };
        }

        public void SetItems(IEnumerable<(string Text, Action Action)> items)
        {
            // Materialised once so both lists are built from the same enumeration of items.
            var list = items.ToList();
            _actions = list.Select(i => i.Action).ToList();
            ItemsSource = list.Select(i => i.Text).ToList();
        }
    }

    // Home: the site's sections (each opens the in-app browser), a ticker, a top-story snippet.
    public class HomePage : ContentPage
    {
        /// <summary>
        /// For example "world-news" becomes "World News"; ToTitleCase leaves words already in
        /// capitals unchanged.
        /// </summary>
        internal static string SectionName(string slug) => CultureInfo.InvariantCulture.TextInfo.ToTitleCase(slug.Replace('-', ' '));
        /// <summary>
        /// A slug of "sport" gives the domain followed by "/sport/", always with a trailing slash.
        /// </summary>
        internal static string SectionUrl(string slug) => $"{Constants.NewsWebsiteDomain}/{slug}/";

        public HomePage()
        {
            Title = "News";
            var sections = new ActionList("sections");
            sections.SetItems(App.Sections.Select(s => (SectionName(s), (Action)(() => _ = App.NavigationService.OpenBrowserPage(SectionUrl(s))))));
            var search = new ImageButton { Source = "icon.png", AutomationId = "searchButton", WidthRequest = 40, HeightRequest = 40, HorizontalOptions = LayoutOptions.End };
            // This only acts when the page's parent is a TabbedPage; FirstOrDefault yields null
            // when that TabbedPage has no SearchPage tab.
            search.Clicked += (s, e) => { if (Parent is TabbedPage tabs) tabs.CurrentPage = tabs.Children.OfType<SearchPage>().FirstOrDefault(); };
            var ticker = new CustomAutoScroll { AutomationId = "ticker", Content = new Label { Text = string.Join("  ·  ", App.Sections.Select(SectionName)) } };
            var top = new AutoWebView { AutomationId = "topStory", Source = new HtmlWebViewSource
            {
                Html = "<html><body><h3>" + Constants.AppName + "</h3><p>" + string.Join(" | ", App.Sections.Select(SectionName)) + "</p></body></html>",
                BaseUrl = App.Dep<IBaseUrl>()?.Get() ?? Constants.NewsWebsiteDomain,
            } };
            Content = new StackLayout { Padding = 8, Children =
            {
                new StackLayout { Orientation = StackOrientation.Horizontal, Children = { new Label { Text = Constants.AppName, FontAttributes = FontAttributes.Bold, VerticalOptions = LayoutOptions.Center }, search } },
                new CustomProgressBar { AutomationId = "progress", Progress = 1, ProgressColor = Color.FromHex("#7a0500") },
                ticker, top, sections,
            } };
        }
    }

    // Radio: the live stream's name, and a button that plays it and opens the live page.
    public class RadioPage : ContentPage
    {
        readonly Label _name = new Label { FontAttributes = FontAttributes.Bold }, _artist = new Label();

        public RadioPage()
        {
            Title = "Radio";
            Content = new StackLayout { Padding = 8, Children =
            {
                _name, _artist,
                new Button { Text = "Play live radio", Command = new Command(() =>
                {
                    // A null track is passed for the live stream; LivePage shows live radio when
                    // CurrentTrack is null.
                    App.AudioService.PlayTrack(null);
                    _ = App.NavigationService.OpenLivePage(false);
                }) },
            } };
            Refresh();
        }

        public void Refresh()
        {
            var live = App.GetAudioLiveStream();
            _name.Text = live?.name ?? "Live stream unavailable";
            _artist.Text = live?.artist ?? "";
        }
    }

    // Podcast: the episodes from remote config; selecting one plays it and opens the player page.
    public class PodcastPage : ContentPage
    {
        readonly ActionList _episodes = new ActionList("episodes");

        public PodcastPage()
        {
            Title = "Podcast";
            Content = new StackLayout { Padding = 8, Children = { _episodes } };
            Refresh();
        }

        /// <summary>
        /// For example show "Daily", title "Intro" and duration 125 gives "Daily: Intro (02:05)".
        /// </summary>
        internal static string Describe(Track t) => $"{t.Show}: {t.CleanTitle} ({LivePage.Time(t.Duration)})";

        /// <summary>
        /// Rebuilds every row and action from the current Episodes list.
        /// </summary>
        public void Refresh() => _episodes.SetItems(App.AudioService.Episodes.Select(t => (Describe(t), (Action)(() => Play(t)))));

        /// <summary>
        /// Shared by the podcast rows and by the episode results of SearchPage.
        /// </summary>
        internal static void Play(Track track)
        {
            App.AudioService.PlayTrack(track);
            _ = App.NavigationService.OpenLivePage(false);
        }
    }

    // Search: a search box (also filled by voice search) over the sections and episodes.
    public class SearchPage : ContentPage
    {
        readonly SearchBar _box = new SearchBar { Placeholder = "Search", AutomationId = "searchBox" };
        readonly Label _status = new Label();
        readonly ActionList _results = new ActionList("results");

        public SearchPage()
        {
            Title = "Search";
            _box.SearchCommand = new Command(() => Search(_box.Text));
            var mic = new Button { Text = "Voice search", Command = new Command(() =>
            {
                var speech = App.Dep<ISpeechToText>();
                if (speech == null) App.Log("Voice search unavailable"); else speech.StartSpeechToText();
            }) };
            // Assigning replaces any earlier Display handler, so only the most recently built
            // SearchPage receives voice results.
            App.SpeechService.Display = text =>
            {
                _box.Text = text;
                Search(text);
            };
            Content = new StackLayout { Padding = 8, Children = { _box, mic, _status, _results } };
        }

        void Search(string query)
        {
            // Null becomes empty, and an empty query matches nothing, so the list empties and the
            // status is blank.
            query = (query ?? "").Trim();
            bool Match(string s) => query != "" && s != null && s.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0;
            // Section results come first, then episodes whose title or show contains the query,
            // ignoring case; "news" matches the section "World News".
            var found = App.Sections.Where(s => Match(HomePage.SectionName(s)))
                .Select(s => (HomePage.SectionName(s), (Action)(() => _ = App.NavigationService.OpenBrowserPage(HomePage.SectionUrl(s)))))
                .Concat(App.AudioService.Episodes.Where(t => Match(t.CleanTitle) || Match(t.Show))
                .Select(t => (PodcastPage.Describe(t), (Action)(() => PodcastPage.Play(t))))).ToList();
            _results.SetItems(found);
            _status.Text = query == "" ? "" : $"{found.Count} results for \"{query}\"";
        }
    }
}
