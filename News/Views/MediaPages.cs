/*
 * Two media pages. LivePage shows either the live stream or App.AudioService's current podcast
 * track. Its public Refresh, SetProgress and SetVolume push state in. The setters change sliders
 * inside Quietly, so the slider handlers, which forward user moves to the audio service and volume
 * control, ignore those changes. VideoPage hosts a CustomVideoView and drives it through its Play,
 * Pause and Stop flags. It can also load a featured video id read from remote config.
 */
using System;
using News.Controls;
using News.Models;
using Xamarin.Forms;

namespace News.Views
{
    // The live radio page, and the podcast player page when an episode is loaded.
    public class LivePage : FullScreenPage
    {
        readonly Label _mode = new Label { FontAttributes = FontAttributes.Bold }, _title = new Label(), _subtitle = new Label(),
            _state = new Label(), _progress = new Label(), _volume = new Label();
        readonly ActivityIndicator _buffering = new ActivityIndicator { AutomationId = "buffering" };
        readonly Button _playPause = new Button { Text = "Play" }, _minimize = new Button { Text = "Minimize" };
        readonly Slider _seek = new Slider { Maximum = 1, AutomationId = "seek" }, _volumeSlider = new Slider { Maximum = 1, AutomationId = "volume" };
        readonly StackLayout _podcast;
        /// <summary>
        /// True only while Quietly runs; the ValueChanged handlers return early then, so
        /// code-driven slider moves aren't sent back as seeks or volume changes.
        /// </summary>
        bool _updating;

        public LivePage()
        {
            _playPause.Command = new Command(App.PlayPauseAudioStream);
            _minimize.Command = new Command(() => _ = App.NavigationService.CloseTop());
            _seek.DragStarted += (s, e) => App.AudioService.StartSeek(_seek.Value);
            _seek.DragCompleted += (s, e) => App.AudioService.SeekTo(_seek.Value);
            _seek.ValueChanged += (s, e) =>
            {
                if (_updating) return;
                // While AudioService.IsSeek is true each new value only updates StartSeek;
                // otherwise a tap on the track seeks immediately.
                if (App.AudioService.IsSeek) App.AudioService.StartSeek(e.NewValue); else App.AudioService.SeekTo(e.NewValue);
            };
            _volumeSlider.ValueChanged += (s, e) =>
            {
                if (_updating) return;
                // The slider value is continuous, so it is rounded to a whole volume step: 6.6
                // becomes 7, 6.4 becomes 6.
                App.Dep<IVolumeControl>()?.SetVolume((int)Math.Round(e.NewValue));
                App.NavigationService.RefreshVolume();
            };
            _podcast = new StackLayout { Children =
            {
                _progress, _seek,
                new StackLayout { Orientation = StackOrientation.Horizontal, Children =
                {
                    new Button { Text = "Prev", Command = new Command(() => App.PrevAudioStream(App.AudioService.CurrentTrack)) },
                    new Button { Text = "Rewind", Command = new Command(App.RewindAudioStream) },
                    new Button { Text = "Forward", Command = new Command(App.ForwardAudioStream) },
                    new Button { Text = "Next", Command = new Command(() => App.NextAudioStream(App.AudioService.CurrentTrack)) },
                } },
            } };
            SetBody(Stack(false, _minimize, _mode, _title, _subtitle, _state, _buffering, _playPause,
                new Button { Text = "Stop", Command = new Command(() => App.StopAudioStream()) }, _podcast, _volume, _volumeSlider));
            // Called once here so the page shows the current state before any outside update
            // arrives.
            Refresh();
        }

        public void Refresh()
        {
            var audio = App.AudioService;
            var track = audio.CurrentTrack;
            // A null CurrentTrack is read as live radio; Title and the mode label always get the
            // same text.
            Title = _mode.Text = track == null ? "Live radio" : "Podcast";
            if (track == null)
            {
                var live = App.GetAudioLiveStream();
                _title.Text = live?.name ?? "Live stream";
                _subtitle.Text = live?.artist ?? "";
            }
            else
            {
                _title.Text = track.CleanTitle;
                _subtitle.Text = track.Show;
            }
            var playing = App.IsAudioStreamOn && !App.IsAudioStreamHalted;
            var buffering = App.IsAudioStreamOn && App.NavigationService.IsBuffering;
            _playPause.Text = playing ? "Pause" : "Play";
            _buffering.IsRunning = _buffering.IsVisible = buffering;
            // Order of checks: buffering, then playing, then Paused (stream on but not playing),
            // then Ended if the stream is done, else Stopped. For example, stream on and halted
            // but not buffering gives "Paused" and a Play button.
            _state.Text = buffering ? "Buffering..." : playing ? "Playing" : App.IsAudioStreamOn ? "Paused" : App.IsAudioStreamDone ? "Ended" : "Stopped";
            _minimize.IsEnabled = audio.IsMinimizeEnabled;
            _podcast.IsVisible = track != null;
            // Progress is refreshed only for a podcast track, since the live stream has no
            // position to show.
            if (track != null) SetProgress(audio.Position);
        }

        public void SetProgress(int seconds)
        {
            // With no track the duration is 0, so the text reads "00:00" after the slash.
            var duration = App.AudioService.CurrentTrack?.Duration ?? 0;
            _progress.Text = $"{Time(seconds)} / {Time(duration)}";
            // Maximum is set first and is at least 1 and at least the position, so Value is never
            // clamped. For example, duration 0 and position 95 gives Maximum 95 and Value 95.
            Quietly(() => { _seek.Maximum = Math.Max(1, Math.Max(duration, seconds)); _seek.Value = seconds; });
        }

        public void SetVolume(int volume, int max)
        {
            _volume.Text = $"Volume {volume}/{max}";
            // Same order as SetProgress: Maximum first so Value fits; a max of 0 still gives
            // Maximum 1.
            Quietly(() => { _volumeSlider.Maximum = Math.Max(1, max); _volumeSlider.Value = volume; });
        }

        void Quietly(Action set)
        {
            _updating = true;
            // The finally resets the flag even if a setter throws, so later user moves aren't
            // swallowed.
            try { set(); } finally { _updating = false; }
        }

        /// <summary>
        /// Two-digit minutes and seconds with no hour part: 125 gives "02:05", 3725 gives "62:05".
        /// </summary>
        internal static string Time(int s) => $"{s / 60:00}:{s % 60:00}";
    }

    // A YouTube video: the video tab (featured video from remote config) or a modal page for a push's video.
    public class VideoPage : FullScreenPage
    {
        // Remote-config string key of the video tab's video id.
        public const string FeaturedVideoKey = "featured_video_id";
        readonly Label _id = new Label();
        bool _loaded;

        public CustomVideoView Video { get; } = new CustomVideoView { AutomationId = "video", HeightRequest = 220 };

        public VideoPage(bool modal = true)
        {
            Title = "Video";
            Video.EnterFullScreenCommand = EnterFullScreenCommand;
            Video.ExitFullScreenCommand = ExitFullScreenCommand;
            // The id label tracks every VideoId change, including one made by LoadOnce.
            Video.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(CustomVideoView.VideoId)) _id.Text = "Video " + Video.VideoId; };
            SetBody(Stack(modal, _id, Video, new StackLayout { Orientation = StackOrientation.Horizontal, Children =
            {
                new Button { Text = "Play", Command = new Command(Play) },
                new Button { Text = "Pause", Command = new Command(() => Video.Pause = true) },
                new Button { Text = "Stop", Command = new Command(() => Video.Stop = true) },
            } }));
        }

        // Closing the page hides its video view, which stops the video.
        protected override void OnClose() => Video.IsVisible = false;

        void Play()
        {
            Video.Stop = false;
            // If paused it only unpauses; otherwise it flips Play, so two presses set it true and
            // then false.
            if (Video.Pause) Video.Pause = false; else Video.Play = !Video.Play;
        }

        // The tab's video loads when the tab is first shown (its renderer exists by then).
        internal void LoadOnce()
        {
            // _loaded is set only after a non-empty id is found, so a missing id leaves later
            // calls free to try again.
            if (_loaded) return;
            var id = App.Dep<IRemoteConfig>()?.GetString(FeaturedVideoKey);
            if (string.IsNullOrEmpty(id))
            {
                _id.Text = "No featured video";
                return;
            }
            _loaded = true;
            // Assigning an unchanged VideoId raises no property change, so Load is called directly
            // for the same id.
            if (Video.VideoId == id) Video.Load(); else Video.VideoId = id;
        }
    }
}
