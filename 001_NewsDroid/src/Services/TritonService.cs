/*
 * Plays a podcast Track's stream or the live stream through a SeldaNix player inside an Android
 * service, and mirrors its state into a MediaSession, a foreground media notification and the app
 * UI via App. Play builds the session, player, Wi‑Fi lock and focus request when they are missing;
 * Empty and Stop tear them down. Session callbacks, notification intents and focus changes are
 * routed to App's stream methods, not straight to the player. A one‑second Timer drives
 * UpdateProgress, which detects a track's end and advances or stops, and a 250 ms Handler loop
 * raises Playing. _isLoading, set while buffering, gates Play, Pause, Seek and Empty.
 */
using System;
using Android.App;
using Android.Net.Wifi;
using Android.Content;
using Android.OS;
using Android.Media;
using Android.Runtime;
using Android.Util;
using Android.Media.Session;
using Download = Android.App.DownloadManager;
using News.Services;
using News.Data;
using News.Models;
using News.Droid.Receivers;
using System.Threading;
using Android.Graphics;
using System.Net.Http;
using AndroidX.Core;
using Android.Widget;
using PopupMenu = Android.Widget.PopupMenu;
using Android.Views;
using Android.Net;
using DownloadManager = Android.App.DownloadManager;
using Com.Miredex.Player;
using System.Threading.Tasks;
using Android.Graphics.Drawables.Shapes;
using static Android.App.DownloadManager;
using NotificationCompat = AndroidX.Core.App.NotificationCompat;
using MediaController = Android.Media.Session.MediaController;
using MediaPlayer = Com.Miredex.Player.MediaPlayer;
using AndroidX.Media.App;

namespace News.Droid.Services
{
    /// <summary>
    /// The filter lists the six Action constants; HandleIntent maps Play, Pause, Previous, Next and
    /// Stop to App calls, and AddPlayPauseAction puts Previous, Play or Pause, and Next on the API
    /// 26+ notification.
    /// </summary>
    [Service(Exported = true), IntentFilter(new[] {
		ActionPlay,
		ActionPause,
		ActionStop,
		ActionTogglePlayback,
		ActionNext,
		ActionPrevious })]
    public class TritonService : Service, AudioManager.IOnAudioFocusChangeListener
    {
        // Application context captured once when the class is first used; ReturnNotif and
        // GenerateActionNotificationCompat build intents and notifications from it rather than
        // from the service instance.
        private static Context _context = Android.App.Application.Context;
        public const string ActionPlay = "com.news.action.PLAY";
        public const string ActionPause = "com.news.action.PAUSE";
        public const string ActionStop = "com.news.action.STOP";
        public const string ActionTogglePlayback = "com.news.action.TOGGLEPLAYBACK";
        public const string ActionNext = "com.news.action.NEXT";
        public const string ActionPrevious = "com.news.action.PREVIOUS";

        // Passed with the method name to App.ExceptionDescription from the catch blocks.
        private string TAG = "android_TritonService";
        // Null whenever no stream is set up: Play creates it and Empty stops, releases and nulls
        // it, and many members treat null as nothing to do.
        public SeldaNix _player;
        private AudioManager _audioManager;
        private MediaSession _mediaSession;
        // Created with the session in InitMediaSession; MediaPlayerState reads the published state
        // back through it.
        public MediaController _mediaController;
        // True from SetBuffering(true) until the player reports StatePlaying or Empty resets it.
        private bool _isLoading;
        // _currSecs is the previous tick's position in seconds, _endCount the run of stalled ticks
        // near the end, _endLimit the run that counts as finished, _pendingSeekPosition a seek in
        // seconds held while loading, and _duration the track length in the same seconds unit that
        // UpdateProgress compares.
        private int _currSecs, _endCount, _endLimit = 3, _pendingSeekPosition, _duration;
        // Track being played, or null for the live stream; Play compares it with the requested
        // track, and Empty clears it.
        private Track _music;
        // Progress timer created by StartTimer and disposed by StopTimer.
        private System.Threading.Timer _timer;
        // Cache for ReturnNotif: the show and title whose artwork is held in _artwork, so the
        // image is fetched again only when they change.
        private string _title, _show;
        private Bitmap _artwork;

        private WifiManager _wifiManager;
        // Held from Play until Stop or OnDestroy so the Wi‑Fi radio stays active while streaming.
        private WifiManager.WifiLock _wifiLock;
        private ComponentName _remoteComponentName;

        // Receives transport commands from the session (media buttons, lock screen and other
        // controllers) and forwards them to App; skips do nothing outside podcast mode.
        public class MediaSessionCallback : MediaSession.Callback
        {
            private TritonServiceBinder _binder;

            public MediaSessionCallback(TritonServiceBinder service)
            {
                _binder = service;
            }

            public override void OnPause()
            {
                base.OnPause();
                App.PauseAudioStream();
            }

            public override void OnPlay()
            {
                base.OnPlay();
                App.PlayAudioStream();
            }

            public override void OnSkipToNext()
            {
                base.OnSkipToNext();

                var audioService = App.AudioService;
                if (audioService.IsPodcastMode)
                {
                    App.NextAudioStream(audioService.CurrentTrack);
                }
            }

            public override void OnSkipToPrevious()
            {
                base.OnSkipToPrevious();

                var audioService = App.AudioService;
                if (audioService.IsPodcastMode)
                {
                    App.PrevAudioStream(audioService.CurrentTrack);
                }
            }

            public override void OnStop()
            {
                base.OnStop();
                App.StopAudioStream();
            }
        }
        // State last published by UpdatePlaybackState, read back through the controller; None
        // while the session holds no state yet.
        public PlaybackStateCode MediaPlayerState => _mediaController.PlaybackState == null ?
                                PlaybackStateCode.None :
                                _mediaController.PlaybackState.State;

        // The minimize button is enabled only when not loading, and App.NavigationService is told
        // of the buffering change as well.
        private void SetBuffering(bool isLoading)
        {
            _isLoading = isLoading;
            App.AudioService.MinimizeButton(!isLoading);
            App.NavigationService.OnAudioStreamBuffering(isLoading);
        }

        // Shared by StartForeground and StopNotification's Cancel, so each rebuild replaces the
        // same single notification.
        private const int NotificationId = 1;
        // Channel that StartNotification creates on API 26+ and that both notification builders
        // post to.
        private const string ChannelId = "9000";

        public event StatusChangedEventHandler StatusChanged;
        public event CoverReloadedEventHandler CoverReloaded;
        public event PlayingEventHandler Playing;
        public event BufferingEventHandler Buffering;

        protected virtual void OnStatusChanged(EventArgs e)
        {
            StatusChanged?.Invoke(this, e);
        }

        // The notification and session metadata are rebuilt with the new cover only when
        // CoverReloaded has a subscriber; without one, setting Cover only stores the bitmap.
        protected virtual void OnCoverReloaded(EventArgs e)
        {
            if (CoverReloaded != null)
            {
                CoverReloaded.Invoke(this, e);
                StartNotification();
                UpdateMediaMetadata();
            }
        }

        Handler _playingHandler;
        Java.Lang.Runnable _playingHandlerRunnable;

        // Handler() binds to the constructing thread's looper, where the Playing loop runs. The
        // StatusChanged handler removes any pending runnable before posting, so repeated Playing
        // updates keep one loop instead of stacking several; the loop ends itself on the first
        // tick where the state is no longer Playing.
        public TritonService()
        {
            _playingHandler = new Handler();
            _playingHandlerRunnable = new Java.Lang.Runnable(() =>
            {
                OnPlaying(EventArgs.Empty);

                if (MediaPlayerState == PlaybackStateCode.Playing)
                {
                    _playingHandler.PostDelayed(_playingHandlerRunnable, 250);
                }
            });

            StatusChanged += (sender, e) =>
            {
                if (MediaPlayerState == PlaybackStateCode.Playing)
                {
                    _playingHandler.RemoveCallbacks(_playingHandlerRunnable);
                    _playingHandler.PostDelayed(_playingHandlerRunnable, 0);
                }
            };
        }
        protected virtual void OnPlaying(EventArgs e)
        {
            Playing?.Invoke(this, e);
        }

        protected virtual void OnBuffering(EventArgs e)
        {
            Buffering?.Invoke(this, e);
        }

        // Fetches the system services once; the session is built later, on the first Play.
        public override void OnCreate()
        {
            base.OnCreate();

            _audioManager = (AudioManager)GetSystemService(AudioService);
            _wifiManager = (WifiManager)GetSystemService(WifiService);
            _remoteComponentName = new ComponentName(PackageName, new RemoteControlBroadcastReceiver().ComponentName);
        }
        // The session and its controller are created once while _mediaSession is null; activation,
        // callback and flags are set on every call. binder is null until OnBind has run.
        private void InitMediaSession()
        {
            try
            {
                if (_mediaSession == null)
                {
                    var intent = new Intent(ApplicationContext, typeof(MainActivity));
                    var pendingIntent = PendingIntent.GetActivity(ApplicationContext, 0, intent, PendingIntentFlags.Immutable);

                    _remoteComponentName = new ComponentName(PackageName, new RemoteControlBroadcastReceiver().ComponentName);
                    _mediaSession = new MediaSession(ApplicationContext, Constants.AppName);
                    _mediaController = new MediaController(ApplicationContext, _mediaSession.SessionToken);
                }

                _mediaSession.Active = true;
                _mediaSession.SetCallback(new MediaSessionCallback(binder as TritonServiceBinder));
                _mediaSession.SetFlags(MediaSessionFlags.HandlesMediaButtons | MediaSessionFlags.HandlesTransportControls);
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "InitMediaSession", e);
            }
        }

        // StatePlaying ends buffering and publishes Playing. StatePaused while
        // App.AudioService.IsMuted becomes one app-level pause, and clearing the flag keeps it to
        // one. Other states are ignored.
        private void Player_StateChanged(object sender, MediaPlayer.StateChangedEventArgs e)
        {
            try
            {
                var state = e.P0.State;
                switch (state)
                {
                    case MediaPlayer.StatePlaying:

                        SetBuffering(false);

                        // SetBuffering(false) above has cleared _isLoading, so Seek goes to the
                        // player instead of queueing again. Example: Seek(90) during loading
                        // stores 90, here it becomes SeekTo(90000) and the slot goes back to 0.
                        if (_pendingSeekPosition != 0)
                        {
                            Seek(_pendingSeekPosition);
                            _pendingSeekPosition = 0;
                        }
                        UpdatePlaybackState(PlaybackStateCode.Playing);
                        break;
                    case MediaPlayer.StatePaused:

                        if (App.AudioService.IsMuted)
                        {
                            App.PauseAudioStream();
                            App.AudioService.IsMuted = false;
                        }
                        break;
                }
            }
            catch (Exception e1)
            {
                App.ExceptionDescription(TAG, "Player_StateChanged", e1);
            }
        }

        // -1 marks no usable position. UpdatePlaybackState reads this before setting the new
        // state, so it follows the previously published state; publishing Playing right after
        // Buffering sends -1.
        public int Position
        {
            get
            {
                if (_player == null || (MediaPlayerState != PlaybackStateCode.Playing && MediaPlayerState != PlaybackStateCode.Paused))
                {
                    return -1;
                }
                return _player.Position;
            }
        }

        // Reported as 0 unless the published state is Playing or Paused.
        public int Duration
        {
            get
            {
                if (_player == null || (MediaPlayerState != PlaybackStateCode.Playing && MediaPlayerState != PlaybackStateCode.Paused))
                {
                    return 0;
                }
                return _player.Duration;
            }
        }

        int buffered;
        // Setting the value raises Buffering; the getter reports 0 while there is no player.
        public int Buffered
        {
            get
            {
                if (_player == null)
                    return 0;

                return buffered;
            }
            private set
            {
                buffered = value;
                OnBuffering(EventArgs.Empty);
            }
        }

        Bitmap cover;
        // Setting Cover raises OnCoverReloaded; Play assigns it after downloading the artwork.
        public Bitmap Cover
        {
            get
            {
                return cover;
            }
            private set
            {
                cover = value;
                OnCoverReloaded(EventArgs.Empty);
            }
        }

        // Called from UpdateProgress with positions in seconds. A duration of 0 skips every check,
        // so a stream with no known length never ends here. Reaching the duration ends at once:
        // with duration 600, a tick at 600 returns true.
        private bool IsAtTheEnd(int duration, int secs)
        {
            try
            {
                if (duration != 0)
                {
                    // Inside the final two seconds, a tick with the same position as the previous
                    // tick counts as a stall, and any movement resets the count. With duration 600:
                    // ticks at 598, 598, 598, 598 give _endCount 0, 1, 2, 3, so the fourth tick
                    // reports the end.
                    if ((duration - 2) <= secs)
                    {
                        _endCount = _currSecs == secs ? _endCount + 1 : 0;
                    }

                    if (duration <= secs)
                    {
                        return true;
                    }

                    if (_endCount == _endLimit)
                    {
                        return true;
                    }
                }
                // Not reached when true is returned, so _currSecs then keeps the previous tick.
                _currSecs = secs;
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "IsAtTheEnd", e);
            }
            return false;
        }

        // Three paths: a call while loading is ignored unless a different podcast track is asked
        // for, which forces Empty and falls through; an existing player is resumed; otherwise a
        // new player is built for the track or, when track is null, for the live stream.
        public async Task Play(Track track = null)
        {
            try
            {
                if (_isLoading)
                {
                    var valid = true;
                    // valid stays true for the live stream or a null track. Example: while episode
                    // A loads, Play(B) with another StreamUrl makes valid false, Empty(force:
                    // true) drops A and B is built below.
                    if (App.AudioService.IsPodcastMode && _music != null && track != null)
                    {
                        valid = _music.StreamUrl == track.StreamUrl;
                    }
                    if (valid)
                    {
                        return;
                    }
                    Empty(force: true);
                }
                // Resume path: the track argument is not used here, and _isLoading stays true
                // until the player reports StatePlaying.
                if (_player != null)
                {
                    StartTimer();
                    SetBuffering(true);
                    _player.Play();
                    UpdatePlaybackState(PlaybackStateCode.Playing);
                    StartNotification();
                    UpdateMediaMetadata();
                    return;
                }
                if (_player == null)
                {
                    if (track != null)
                    {
                        // Reference comparison, so analytics fire for any new Track object even
                        // with the same URL.
                        if (_music != track)
                        {
                            App.AnalyticService.SetPodcastFA(track.Title, track.Show, track.StreamUrl, ScreenName.Home);
                        }
                        _music = track;
                        _duration = track.Duration;
                        _endCount = 0;
                    }
                    // The session must exist before the player, since UpdatePlaybackState and
                    // StartNotification return early without it.
                    if (_mediaSession == null)
                    {
                        InitMediaSession();
                    }
                    try
                    {
                        var als = App.GetAudioLiveStream();
                        string url = track != null ? track.StreamUrl : als.url;

                        // Timeshift is enabled and the URL reaches the player through this
                        // settings bundle.
                        Bundle parameters = new Bundle();
                        parameters.PutBoolean(SeldaNix.SettingsTimeshiftEnabled, true);
                        parameters.PutString(SeldaNix.SettingsStreamUrl, url);

                        _player = new SeldaNix(this, parameters);
                        _player.StateChanged += Player_StateChanged;
                        SetBuffering(true);

                        // A refused focus request is only logged; playback still goes on.
                        var result = _audioManager.RequestAudioFocus(this, Stream.Music, AudioFocus.Gain);
                        if (result != AudioFocusRequest.Granted)
                        {
                            System.Console.WriteLine("Could not get audio focus");
                        }

                        // Buffering state, Wi‑Fi lock, metadata and the foreground notification
                        // are set up before the artwork download is awaited.
                        UpdatePlaybackState(PlaybackStateCode.Buffering);
                        AcquireWifiLock();
                        UpdateMediaMetadata();
                        StartNotification();

                        // Podcasts use Artwork when IsThumbnailUnique, else SmallThumbnail; the
                        // live stream uses als.artwork.
                        string thumb = track != null ? track.IsThumbnailUnique ? track.Artwork : track.SmallThumbnail : null;
                        Cover = await GetImageBitmapFromUrl(track != null ? thumb : als.artwork);

                        // The player starts only after the artwork await has finished.
                        _player.Play();
                        StartTimer();

                    }
                    catch (Exception e)
                    {
                        // Any failure while building the player stops the stream through App.
                        App.StopAudioStream();
                        App.ExceptionDescription(TAG, "Play -- SetDataSourceAsync", e);
                    }
                }

                // Publishes Playing if the player is already in StatePlaying after the paths
                // above.
                if (_player != null && _player.State == MediaPlayer.StatePlaying)
                {
                    UpdatePlaybackState(PlaybackStateCode.Playing);
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "Play", e);
            }
        }

        // Ignored while loading. The work runs on a thread-pool thread; Paused is published and
        // the timer stopped even when the player was not playing.
        public async Task Pause()
        {
            try
            {
                if (_isLoading)
                {
                    return;
                }
                await Task.Run(() =>
                {
                    if (_player == null)
                    {
                        return;
                    }
                    if (_player.State == MediaPlayer.StatePlaying)
                    {
                        _player.Pause();
                    }
                    StopTimer();
                    UpdatePlaybackState(PlaybackStateCode.Paused);
                });
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "Pause", e);
            }
        }

        // Runs on a thread-pool thread. Empty is forced only when App.IsAudioStreamOn is false;
        // with the stream on and still loading, Empty returns early and keeps the player, yet the
        // notification, foreground state, Wi‑Fi lock and audio focus are released either way.
        public async Task Stop()
        {
            try
            {
                await Task.Run(() =>
                {
                    if (_player == null)
                    {
                        return;
                    }
                    if (_player.State == MediaPlayer.StatePlaying)
                    {
                        _player.Stop();
                    }
                    Empty(force: !App.IsAudioStreamOn);
                    StopNotification();
                    StopForeground(true);
                    ReleaseWifiLock();
                    _audioManager.AbandonAudioFocus(this);
                });
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "Stop", e);
            }
        }

        // Starts only for a podcast track, or in TeleRadyo mode while loading. CheckStatus then
        // runs on a thread-pool thread after 1000 ms and every 1000 ms after that.
        public void StartTimer()
        {
            try
            {
                if (_music != null || (App.AudioService.IsTeleRadyoMode && _isLoading))
                {
                    _timer = new System.Threading.Timer(CheckStatus, new object(), 1000, 1000);
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "StartTimer", e);
            }
        }

        // Disposing stops further callbacks; nulling lets StartTimer create a fresh timer.
        public void StopTimer()
        {
            try
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "StopTimer", e);
            }
        }

        // position is in seconds and is passed on in milliseconds: Seek(45) becomes SeekTo(45000).
        // Without a player the call does nothing.
        public void Seek(int position)
        {
            try
            {
                if (_player != null)
                {
                    if (_isLoading)
                    {
                        // Zero doubles as "nothing pending" in _pendingSeekPosition.
                        _pendingSeekPosition = position;
                        return;
                    }

                    _player.SeekTo(position * 1000);
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "Seek", e);
            }
        }

        // Skipped while loading unless forced. UpdatePlaybackState needs a non-null _player, so
        // Stopped is published before the player is released, and the handler is detached first so
        // the stop raises no Player_StateChanged. The timer and session are torn down even with no
        // player, so the next Play rebuilds the session.
        public void Empty(bool force = false)
        {
            try
            {
                if (_isLoading && !force)
                {
                    return;
                }
                if (_player != null)
                {
                    _music = null;
                    _duration = 0;
                    _endCount = 0;
                    _isLoading = false;
                    UpdatePlaybackState(PlaybackStateCode.Stopped);

                    _player.StateChanged -= Player_StateChanged;
                    _player.Stop();
                    _player.Release();
                    _player = null;
                }
                StopTimer();
                UnregisterMediaSession();
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "Empty", e);
            }
        }

        public void UpdateUI()
        {
            App.NavigationService.UpdateUILivePage();
        }
        // Runs on the timer thread. Position is turned into whole seconds, e.g. 125400 ms gives
        // 125, which goes to App's loading check; in TeleRadyo mode nothing more is done.
        public void UpdateProgress()
        {
            try
            {
                if (_player != null)
                {
                    int value = _player.Position / 1000;
                    
                    App.CheckAudioStreamIfStillLoading(value);

                    if (App.AudioService.IsTeleRadyoMode)
                    {
                        return;
                    }
                    if (IsAtTheEnd(_duration, value))
                    {
                        var audioService = App.AudioService;
                        var track = audioService.CurrentTrack;

                        // The timer is stopped first so later ticks cannot trigger the end again
                        // while App changes track.
                        StopTimer();
                        if (audioService.IsNextTrackAvailable(track))
                        {
                            App.NextAudioStream(track);
                        }
                        else
                        {
                            // No next track: the stream is marked done and stopped.
                            App.IsAudioStreamDone = true;
                            App.StopAudioStream(track);
                        }
                    }
                    else
                    {
                        App.NavigationService.UpdateMusicProgress(value);
                    }
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "UpdateProgress", e);
            }
        }
        // Timer callback; while App.AudioService.IsSeek is set, ticks are skipped, so neither the
        // progress display nor end detection runs.
        public void CheckStatus(object state)
        {
            try
            {
                if (!App.AudioService.IsSeek)
                {
                    UpdateProgress();
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "CheckStatus", e);
            }
        }
        // No-op without a session or player. The skip actions are advertised in every mode;
        // MediaSessionCallback ignores them outside podcast mode. Speed 1.0 with ElapsedRealtime
        // lets controllers extrapolate the position.
        private void UpdatePlaybackState(PlaybackStateCode state)
        {
            if (_mediaSession == null || _player == null)
            {
                return;
            }
            try
            {
                var playbackstateBuilder = new PlaybackState.Builder()
                                .SetActions(PlaybackState.ActionStop | PlaybackState.ActionPause | PlaybackState.ActionPlay |
                                            PlaybackState.ActionSkipToPrevious | PlaybackState.ActionSkipToNext |
                                            PlaybackState.ActionPlayPause)
                                .SetState(state, Position, 1.0f, SystemClock.ElapsedRealtime());
                _mediaSession.SetPlaybackState(playbackstateBuilder.Build());

                // Raising StatusChanged with Playing (re)starts the one 250 ms Playing loop set up in
                // the constructor.
                OnStatusChanged(EventArgs.Empty);

                // The notification is rebuilt only for Playing and Paused, so its play/pause
                // button follows the state; every published state refreshes the live page.
                if (state == PlaybackStateCode.Playing || state == PlaybackStateCode.Paused)
                {
                    StartNotification();
                }
                UpdateUI();
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "UpdatePlaybackState", e);
            }
        }

        // Builds the notification used on API 26 and later. In the compact view, the live stream
        // shows only play/pause at index 0. Podcasts show previous, play/pause and next at indices
        // 0 to 2. These indices must match the order in AddPlayPauseAction.
        private Android.App.Notification GetNotification()
        {
            var als = App.GetAudioLiveStream();
            // Podcast mode is decided by App.AudioService.CurrentTrack, not by _music.
            var track = App.AudioService.CurrentTrack;
            var isPodcastMode = (track != null);

            // Tapping the notification brings the launch activity back with ClearTop.
            var intent = ApplicationContext.PackageManager.GetLaunchIntentForPackage(ApplicationContext.PackageName);
            intent.AddFlags(ActivityFlags.ClearTop);
            var pendingIntent = PendingIntent.GetActivity(ApplicationContext, 0, intent, PendingIntentFlags.Immutable);

            var style = new Android.App.Notification.MediaStyle();

            style.SetMediaSession(_mediaSession.SessionToken);
            if (track == null)
            {
                style.SetShowActionsInCompactView(new[] { 0 });
            }
            else
            {
                style.SetShowActionsInCompactView(new[] { 0, 1, 2 });
            }

            var builder = new Android.App.Notification.Builder(ApplicationContext, ChannelId);

            // Ongoing only while playing, so a paused notification can be swiped away.
            builder.SetStyle(style)
                .SetContentTitle(isPodcastMode ? track.Show : als.artist)
                .SetContentText(isPodcastMode ? track.CleanTitle : als.name)
                .SetSmallIcon(Resource.Drawable.ic_action_play)
                .SetContentIntent(pendingIntent)
                .SetShowWhen(false)
                .SetOngoing(MediaPlayerState == PlaybackStateCode.Playing)
                .SetVisibility(NotificationVisibility.Public)
                .SetLargeIcon(Cover)
                .SetColorized(true);

            AddPlayPauseAction(builder, isPodcastMode);

            return builder.Build();
        }

        // Builds the notification for API levels below 26 with NotificationCompat. Its buttons
        // target ServiceIntent with NotificationController actions, not this service. Returns null
        // if a Java exception is thrown.
        public async Task<Android.App.Notification> ReturnNotif()
        {
            try
            {
                var als = App.GetAudioLiveStream();
                var audioService = App.AudioService;
                Track track = audioService.CurrentTrack;
                var isPodcastMode = (track != null);
                bool uniqueThumbnail = isPodcastMode ? track.IsThumbnailUnique : false;

                string contentTitle = isPodcastMode ? track.Show : als.artist;
                string title = isPodcastMode ? track.CleanTitle : als.name;
                // show is the cache key compared with _show; for the live stream it is als.name.
                string show = isPodcastMode ? track.Show : als.name;

                var intent = _context.PackageManager.GetLaunchIntentForPackage(_context.PackageName);
                intent.AddFlags(ActivityFlags.ClearTop);
                var pendingIntent = PendingIntent.GetActivity(_context, 0, intent, PendingIntentFlags.UpdateCurrent);

                var milliseconds = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                Android.Graphics.Color color = Android.Graphics.Color.Rgb(154, 17, 26);

                NotificationCompat.Builder mBuilder =
                    new NotificationCompat.Builder(_context, ChannelId);

                mBuilder.SetSmallIcon(Resource.Drawable.ic_action_play)
                .SetContentIntent(pendingIntent)
                .SetContentTitle(contentTitle)
                .SetContentText(title)
                .SetColorized(true)
                .SetShowWhen(true)
                .SetOngoing(true)
                .SetColor((int)color)
                .SetWhen(milliseconds);

                // Artwork is fetched again when the show changes, or when the title changes and
                // the episode has a unique thumbnail. Example: two episodes of one show sharing a
                // thumbnail reuse _artwork; with unique thumbnails, a new title fetches again.
                var isNewUniqueEpisode = (uniqueThumbnail && (isPodcastMode && _title != title));
                if (_show != show || isNewUniqueEpisode)
                {
                    var artwork = isPodcastMode ? uniqueThumbnail ? track.Artwork : track.SmallThumbnail : null;
                    var logo = App.GetAudioLiveStream()?.logo ?? string.Empty;
                    await UpdateCurrent(show, title, isPodcastMode ? artwork : logo);
                }

                mBuilder.SetLargeIcon(_artwork);

                AddButtonActionCompat(mBuilder, isPodcastMode);

                var notifStyle = new AndroidX.Media.App.NotificationCompat.MediaStyle();
                // The compact-view indices follow the order in AddButtonActionCompat. Live shows
                // pause/play and stop. Podcasts add four actions, and the compact view shows the
                // first three: rewind, pause/play and forward.
                if (track == null)
                {
                    notifStyle.SetShowActionsInCompactView(new[] { 0, 1 });
                }
                else
                {
                    notifStyle.SetShowActionsInCompactView(new[] { 0, 1, 2 });
                }

                mBuilder.SetStyle(notifStyle);

                return mBuilder.Build();
            }
            catch (Java.Lang.Exception e)
            {
                App.ExceptionDescription(TAG, "ReturnNotif", e);
                return null;
            }
        }

        // show and title are stored before the download, so they are updated even when it fails,
        // and the artwork is not tried again until they change.
        private async Task UpdateCurrent(string show, string title, string artwork)
        {
            try
            {
                _show = show;
                _title = title;
                _artwork = await GetImageBitmapFromUrl(artwork);
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "UpdateCurrent", e);
            }
        }

        // The order sets the action indices: podcasts get Rew, Play or Pause, Forward, Stop; the
        // live stream gets Play or Pause, Stop. Play or Pause is chosen from
        // App.IsAudioStreamHalted, not MediaPlayerState.
        private void AddButtonActionCompat(AndroidX.Core.App.NotificationCompat.Builder builder, bool isPodcastMode)
        {
            try
            {
                if (isPodcastMode)
                {
                    builder.AddAction(GenerateActionNotificationCompat(Resource.Drawable.rew, "Rew", NotificationController.ActionRewind));
                }

                if (App.IsAudioStreamHalted)
                {
                    builder.AddAction(GenerateActionNotificationCompat(Resource.Drawable.play, "Play", NotificationController.ActionPlay));
                }
                else
                {
                    builder.AddAction(GenerateActionNotificationCompat(Resource.Drawable.pause, "Pause", NotificationController.ActionPause));
                }

                if (isPodcastMode)
                {
                    builder.AddAction(GenerateActionNotificationCompat(Resource.Drawable.forward, "Forward", NotificationController.ActionForward));
                }

                builder.AddAction(GenerateActionNotificationCompat(Resource.Drawable.stop, "Stop", NotificationController.ActionStop));
            }
            catch (Java.Lang.Exception e)
            {
                App.ExceptionDescription(TAG, "AddButtonActionCompat", e);
            }
        }

        // Each action uses request code 1 and the same target; PendingIntents that differ only in
        // the Intent action stay distinct. UpdateCurrent reuses a matching one, while Stop uses
        // CancelCurrent, so each rebuild cancels the old Stop PendingIntent and makes a new one.
        private AndroidX.Core.App.NotificationCompat.Action GenerateActionNotificationCompat(int icon, string title, string intentAction)
        {
            var intent = new Intent(_context, typeof(ServiceIntent));
            intent.SetAction(intentAction);
            PendingIntentFlags flags = PendingIntentFlags.UpdateCurrent;
            if (intentAction.Equals(NotificationController.ActionStop))
            {
                flags = PendingIntentFlags.CancelCurrent;
            }
            var pendingIntent = PendingIntent.GetService(_context, 1, intent, flags);
            return new NotificationCompat.Action.Builder(icon, title, pendingIntent).Build();
        }


        // async void, so errors must stay inside the try. Re-creating an existing channel with the
        // same values does nothing. On API 26+ GetNotification builds synchronously; earlier
        // versions await ReturnNotif, which may download artwork first. Needs a session, because
        // GetNotification reads its token.
        private async void StartNotification()
        {
            try
            {
                if (_mediaSession == null)
                {
                    return;
                }

                var notificationManager = ApplicationContext.GetSystemService(Context.NotificationService) as NotificationManager;

                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                {
                    var channel = new Android.App.NotificationChannel(ChannelId, "Playback",
                                    NotificationImportance.Low);
                    if (notificationManager != null)
                    {
                        notificationManager.CreateNotificationChannel(channel);
                    }
                }

                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                {
                    StartForeground(NotificationId, GetNotification());
                    return;
                }

                var notif = await ReturnNotif();
                StartForeground(NotificationId, notif);
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "StartNotification", e);
            }
        }

        // A new HttpClient per call. An empty body gives null, and BitmapFactory returns null for
        // bytes it cannot decode; callers accept a null bitmap.
        private async Task<Bitmap> GetImageBitmapFromUrl(string url)
        {
            try
            {
                using (var httpClient = new HttpClient())
                {
                    var imageBytes = await httpClient.GetByteArrayAsync(new System.Uri(url));

                    if (imageBytes != null && imageBytes.Length > 0)
                    {
                        return BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                    }
                }
            }
            catch (Java.Lang.Exception e)
            {
                App.ExceptionDescription(TAG, "GetImageBitmapFromUrl", e);
            }
            return null;
        }

        // Targets this service, so a tap reaches OnStartCommand and HandleIntent. Other actions
        // are Immutable; Stop uses CancelCurrent.
        private Android.App.Notification.Action GenerateAction(int icon, string title, string intentAction)
        {
            var intent = new Intent(ApplicationContext, typeof(TritonService));
            intent.SetAction(intentAction);
            PendingIntentFlags flags = PendingIntentFlags.Immutable;
            if (intentAction.Equals(ActionStop))
            {
                flags = PendingIntentFlags.CancelCurrent;
            }
            var pendingIntent = PendingIntent.GetService(ApplicationContext, 1, intent, flags);
            return new Android.App.Notification.Action.Builder(icon, title, pendingIntent).Build();
        }

        // Action order fixes the compact-view indices in GetNotification: Previous, Play or Pause,
        // Next for podcasts; Play or Pause alone for the live stream. The button follows
        // MediaPlayerState.
        private void AddPlayPauseAction(Android.App.Notification.Builder builder, bool isPodcastMode)
        {
            if (isPodcastMode)
            {
                builder.AddAction(GenerateAction(Resource.Drawable.rew, "Previous", ActionPrevious));
            }

            if (MediaPlayerState == PlaybackStateCode.Playing)
            {
                builder.AddAction(GenerateAction(Resource.Drawable.pause, "Pause", ActionPause));
            }
            else
            {
                builder.AddAction(GenerateAction(Resource.Drawable.play, "Play", ActionPlay));
            }

            if (isPodcastMode)
            {
                builder.AddAction(GenerateAction(Resource.Drawable.forward, "Next", ActionNext));
            }
        }

        // Cancels by NotificationId; the foreground state is dropped separately by StopForeground.
        public void StopNotification()
        {
            try
            {
                var notificationManager = ApplicationContext.GetSystemService(Context.NotificationService) as NotificationManager;

                notificationManager.Cancel(NotificationId);
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "StopNotification", e);
            }
        }

        // Artist and title come from App.AudioService.CurrentTrack, or from the live stream when
        // it is null; Cover may be null when no artwork was loaded.
        private void UpdateMediaMetadata()
        {
            try
            {
                if (_mediaSession == null)
                {
                    return;
                }
                var builder = new MediaMetadata.Builder();
                var als = App.GetAudioLiveStream();
                var audioService = App.AudioService;
                var track = audioService.CurrentTrack;
                var isPodcastMode = (track != null);

                string artist = isPodcastMode ? track.Show : als.artist;
                string title = isPodcastMode ? track.CleanTitle : als.name;

                builder.PutString(MediaMetadata.MetadataKeyArtist, artist)
                                .PutString(MediaMetadata.MetadataKeyTitle, title);
                builder.PutBitmap(MediaMetadata.MetadataKeyAlbumArt, Cover);

                _mediaSession.SetMetadata(builder.Build());

            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "UpdateMediaMetadata", e);
            }
        }

        // Each start intent is dispatched before the base result is returned.
        [Obsolete("deprecated")]
        public override StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            HandleIntent(intent);
            return base.OnStartCommand(intent, flags, startId);
        }

        // Intents without an action are ignored. Previous and Next map to App's rewind and
        // forward, not to track skips as in MediaSessionCallback.
        void HandleIntent(Intent intent)
        {
            try
            {
                if (intent == null || intent.Action == null)
                    return;

                var action = intent.Action;

                if (action.Equals(ActionPlay))
                {
                    App.PlayAudioStream();
                }
                else if (action.Equals(ActionPause))
                {
                    App.PauseAudioStream();
                }
                else if (action.Equals(ActionPrevious))
                {
                    App.RewindAudioStream();
                }
                else if (action.Equals(ActionNext))
                {
                    App.ForwardAudioStream();
                }
                else if (action.Equals(ActionStop))
                {
                    App.StopAudioStream();
                }

            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "HandleIntent", e);
            }
        }

        // A Full lock keeps Wi‑Fi active while streaming; the lock object is created once and
        // reused until ReleaseWifiLock nulls it.
        private void AcquireWifiLock()
        {
            try
            {
                if (_wifiLock == null)
                {
                    _wifiLock = _wifiManager.CreateWifiLock(WifiMode.Full, "xamarin_wifi_lock");
                    // Not reference-counted, so a second acquire (a new track while one is
                    // loading) is undone by the one release.
                    _wifiLock.SetReferenceCounted(false);
                }
                _wifiLock.Acquire();
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "AcquireWifiLock", e);
            }
        }

        // Nulling the field makes the next AcquireWifiLock create a new lock.
        private void ReleaseWifiLock()
        {
            try
            {
                if (_wifiLock == null)
                {
                    return;
                }
                _wifiLock.Release();
                _wifiLock = null;
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "ReleaseWifiLock", e);
            }
        }

        // Metadata is cleared before release; nulling the field lets the next Play call
        // InitMediaSession again.
        private void UnregisterMediaSession()
        {
            try
            {
                if (_mediaSession != null)
                {
                    _mediaSession.SetMetadata(null);
                    _mediaSession.Release();
                    _mediaSession.Dispose();
                    _mediaSession = null;
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "UnregisterMediaSession", e);
            }
        }

        // Replaced on each OnBind; InitMediaSession passes it to MediaSessionCallback, so it is
        // null if Play runs before any client binds.
        IBinder binder;
        public override IBinder OnBind(Android.Content.Intent intent)
        {
            binder = new TritonServiceBinder(this);
            return binder;
        }

        // Removes the notification when clients unbind; playback itself is not stopped here.
        public override bool OnUnbind(Android.Content.Intent intent)
        {
            StopNotification();
            return base.OnUnbind(intent);
        }

        // Cleanup runs only when a player still exists, and ends by stopping the stream through
        // App.
        public override void OnDestroy()
        {
            base.OnDestroy();

            if (_player != null)
            {
                StopNotification();
                StopForeground(true);
                ReleaseWifiLock();
                App.StopAudioStream();
            }
        }

        // Loss stops the stream; a transient loss or duck pauses it if on. After LossTransient the
        // flag is true, so the next Gain does not resume; after LossTransientCanDuck it is false,
        // so Gain resumes a stream that is on and halted.
        public void OnAudioFocusChange([GeneratedEnum] AudioFocus focusChange)
        {
            try
            {
                if (focusChange == AudioFocus.Gain)
                {
                    if (App.IsAudioStreamOn && App.IsAudioStreamHalted && !App.IsAudioFocusLossTransient)
                    {
                        App.PlayAudioStream();
                    }
                }
                else if (focusChange == AudioFocus.Loss)
                {
                    App.StopAudioStream();
                }
                else if ((focusChange == AudioFocus.LossTransient) ||
                         (focusChange == AudioFocus.LossTransientCanDuck))
                {
                    if (App.IsAudioStreamOn)
                    {
                        App.PauseAudioStream();
                    }
                    App.IsAudioFocusLossTransient = (focusChange == AudioFocus.LossTransient);
                }
                // Set for every focus change, so the flag reflects only the latest one; a Gain
                // clears it.
                App.IsAudioFocusLossTransient = (focusChange == AudioFocus.LossTransient);
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "OnAudioFocusChange", e);
            }
        }
    }
}
