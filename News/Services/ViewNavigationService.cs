using System;
using System.Linq;
using System.Threading.Tasks;
using News.Models;
using News.Views;
using Xamarin.Forms;

namespace News.Services
{
    // Opens and updates the modal pages; every call may come from any thread.
    public class ViewNavigationService
    {
        static INavigation Nav => Application.Current?.MainPage?.Navigation;
        static T Modal<T>() where T : Page => Nav?.ModalStack.OfType<T>().LastOrDefault();
        // Runs navigation on the main thread (inline when already there); failures are logged, not thrown.
        static Task Ui(Func<Task> work) => Device.IsInvokeRequired ? Device.InvokeOnMainThreadAsync(() => Logged(work)) : Logged(work);

        static async Task Logged(Func<Task> work)
        {
            try { await work(); }
            catch (Exception ex) { App.ExceptionDescription("ViewNavigationService", "navigation", ex); }
        }

        public bool IsBuffering { get; private set; }
        public int Volume { get; private set; }
        public int MaxVolume { get; private set; }
        public bool LivePageActive => Modal<LivePage>() != null && App.AudioService.IsTeleRadyoMode;
        public bool PlayerPageActive => Modal<LivePage>() != null && App.AudioService.IsPodcastMode;

        public Task OpenLivePage(bool startPlayback) => Ui(async () =>
        {
            if (startPlayback) App.PlayAudioStream();
            var page = Modal<LivePage>();
            if (page == null)
            {
                App.AnalyticService.TrackPage(App.AudioService.IsTeleRadyoMode ? "Live" : "Podcast Player");
                await Nav.PushModalAsync(new LivePage());
            }
            RefreshVolume();
            UpdateUILivePage();
        });

        public Task OpenImagePage(string url) => Ui(() => Nav.PushModalAsync(new ImagePage(url)));

        public Task OpenArticlePage(string articleId, string url) => Ui(() =>
        {
            var page = new ArticlePage(App.ArticlesService.GetArticle(articleId), url);
            App.IsRelatedArticleOpened = false;
            return Nav.PushModalAsync(page);
        });

        public Task OpenBrowserPage(string url) => Ui(() => Nav.PushModalAsync(new BrowserPage(url)));

        // The video view loads when VideoId changes after its renderer exists, so the id is set after the push.
        public Task OpenVideoPage(string videoId) => Ui(async () =>
        {
            var page = new VideoPage();
            await Nav.PushModalAsync(page);
            Device.BeginInvokeOnMainThread(() => page.Video.VideoId = videoId);
        });

        public Task CloseTop() => Ui(() => Nav.ModalStack.Count > 0 ? Nav.PopModalAsync() : Task.CompletedTask);

        public Task CloseAllModal(bool animated = false) => Ui(async () =>
        {
            while (Nav.ModalStack.Count > 0) await Nav.PopModalAsync(animated);
        });

        public void UpdateUILivePage() => App.OnUi(() => Modal<LivePage>()?.Refresh());

        public void UpdateMusicProgress(int seconds)
        {
            App.AudioService.Position = seconds;
            App.OnUi(() => Modal<LivePage>()?.SetProgress(seconds));
        }

        public void OnAudioStreamBuffering(bool isBuffering)
        {
            IsBuffering = isBuffering;
            App.OnUi(() =>
            {
                App.AudioService.SendButtonVisible(!isBuffering);
                Modal<LivePage>()?.Refresh();
            });
        }

        // Read on the main thread, after the key event that changed the system volume has been handled.
        public void RefreshVolume() => App.OnUi(() =>
        {
            var volume = App.Dep<IVolumeControl>();
            if (volume == null) return;
            Volume = volume.GetVolume();
            MaxVolume = volume.GetMax();
            // Volume 0 mutes a playing stream: the native player pauses, and its paused state turns
            // into the app-level pause (TritonService reads IsMuted).
            if (Volume == 0 && App.IsAudioStreamOn && !App.IsAudioStreamHalted)
            {
                App.AudioService.IsMuted = true;
                App.Dep<IAudioStreaming>()?.Pause();
            }
            Modal<LivePage>()?.SetVolume(Volume, MaxVolume);
        });

        public void InitialRefresh() => App.OnUi(() => (Application.Current?.MainPage as MainTabbedPage)?.RefreshCurrentTab());

        public void TabClicked() => App.OnUi(() => (Application.Current?.MainPage as MainTabbedPage)?.TabClicked());

        // After a rotation: article and browser pages tell their page script.
        internal void OrientationChanged()
        {
            foreach (var page in Nav?.ModalStack.OfType<WebPage>() ?? Enumerable.Empty<WebPage>())
                page.Web.IsOrientationChanged = !page.Web.IsOrientationChanged;
        }
    }
}
