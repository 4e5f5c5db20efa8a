using System;
using System.Collections.Generic;
using News.Models;
using Xamarin.Forms;

namespace News.Services
{
    // The shared half of the player: which track is loaded (null = live radio), the episode list, seek state.
    public class AudioService
    {
        // Remote-config keys: an AudioLiveStream JSON object and a JSON list of Track.
        public const string LiveStreamKey = "audio_live_stream";
        public const string EpisodesKey = "podcast_episodes";

        List<Track> _episodes = new List<Track>();

        public Track CurrentTrack { get; internal set; }
        public bool IsPodcastMode => CurrentTrack != null;
        public bool IsTeleRadyoMode => CurrentTrack == null;
        public bool IsMuted { get; set; }
        public bool IsSeek { get; internal set; }
        public double CurrentSeek { get; internal set; }
        // Last position (seconds) reported by UpdateMusicProgress or set by a seek.
        public int Position { get; internal set; }
        public bool IsMinimizeEnabled { get; private set; } = true;
        public IReadOnlyList<Track> Episodes => _episodes;
        // True once a mini-player property of the main page has been raised (the renderer then has its views).
        internal bool MiniPlayerReady { get; set; }

        public AudioService() => LoadEpisodes();

        public void LoadEpisodes()
        {
            var list = App.Dep<IRemoteConfig>()?.GetNonAsyncRemoteObject<List<Track>>(EpisodesKey);
            _episodes = list ?? new List<Track>();
            App.Log($"Podcast episodes: {_episodes.Count}");
        }

        public void MinimizeButton(bool isEnabled)
        {
            IsMinimizeEnabled = isEnabled;
            App.NavigationService?.UpdateUILivePage();
        }

        public bool IsNextTrackAvailable(Track track)
        {
            var i = IndexOf(track);
            return i >= 0 && i < _episodes.Count - 1;
        }

        internal Track Neighbour(Track track, int step)
        {
            var i = IndexOf(track);
            if (i < 0) return null;
            i += step;
            return i >= 0 && i < _episodes.Count ? _episodes[i] : null;
        }

        int IndexOf(Track track)
        {
            if (track == null) return -1;
            var i = _episodes.IndexOf(track);
            return i >= 0 ? i : _episodes.FindIndex(t => t.StreamUrl == track.StreamUrl);
        }

        // Plays an episode, or the live stream for null. A different stream empties the native player
        // first, because the platform player resumes whatever player it already holds.
        public void PlayTrack(Track track)
        {
            var same = track == CurrentTrack || (track != null && CurrentTrack != null && track.StreamUrl == CurrentTrack.StreamUrl);
            if (same && App.IsAudioStreamOn && !App.IsAudioStreamHalted) return;
            if (!same)
            {
                App.Dep<IAudioStreaming>()?.EmptiedPlayer();
                CurrentTrack = track;
                Position = 0;
                App.MiniPlayer(p => p.IsPlayerImageChanged = !p.IsPlayerImageChanged);
            }
            App.PlayAudioStream();
        }

        // Seek to an absolute position in seconds (slider release, rewind, forward).
        public void SeekTo(double seconds)
        {
            IsSeek = false;
            CurrentSeek = seconds;
            Position = (int)seconds;
            App.Log($"Seek to {(int)seconds} s");
            App.Dep<IAudioStreaming>()?.Seek((float)seconds);
            App.NavigationService.UpdateMusicProgress(Position);
        }

        internal void StartSeek(double seconds)
        {
            IsSeek = true;
            CurrentSeek = seconds;
        }

        internal void SendPlayPause()
        {
            if (!MiniPlayerReady) return;
            try { MessagingCenter.Send(this, "Android_CustomTabbedPageRenderer_PlayPause"); }
            catch (Exception ex) { App.ExceptionDescription("AudioService", "SendPlayPause", ex); }
        }

        internal void SendButtonVisible(bool isVisible)
        {
            if (!MiniPlayerReady) return;
            try { MessagingCenter.Send(this, "Android_CustomTabbedPageRenderer_ButtonVisible", isVisible); }
            catch (Exception ex) { App.ExceptionDescription("AudioService", "SendButtonVisible", ex); }
        }
    }
}
