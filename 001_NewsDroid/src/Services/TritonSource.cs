/*
 * Runs audio playback as an Android foreground service driven by intents, with OnStartCommand
 * mapping each NotificationController action to a local method or a static App call. Play builds a
 * SeldaNix player only when none exists, for the current podcast track or else the live stream. It
 * then takes audio focus and, for podcasts, starts a one-second timer that reports progress and
 * can advance or stop at the track's end. Stop and EmptiedPlayer undo these steps and release the
 * player. RefreshNotification rebuilds the ongoing media notification through ReturnNotif, which
 * caches show, title and artwork between calls.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Runtime;
using AndroidX.Core.App;
using News.Models;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Java.Lang;
using IOException = System.IO.IOException;
using Com.Miredex.Player;
using System.IO;
using Console = System.Console;

namespace News.Droid.Services
{
    [Service(Exported = true)]
    public class TritonSource : Android.App.Service,
      AudioManager.IOnAudioFocusChangeListener
    {
        #region Services

        /// <summary>
        /// Tag passed to App.ExceptionDescription by every catch block in this class, with the
        /// method name as the second argument.
        /// </summary>
        string _pageName = "android_TritonSource";
        /// <summary>
        /// Application context captured once at type initialisation; notifications, pending intents
        /// and the launch intent are built from it rather than from the service instance.
        /// </summary>
        static Context _context = Application.Context;
        /// <summary>
        /// Channel id shared by the notification builder and the channel created on Android O and
        /// later, so the notification is posted to that channel.
        /// </summary>
        static string _foregroundChannelId = "9001";
        /// <summary>
        /// Id given both to StartForeground and to NotificationManager.Cancel, so Stop removes the
        /// same notification RefreshNotification posted.
        /// </summary>
        private const int _serviceRunningNotifID = 9000;
        private AudioManager _audioManager;
        /// <summary>
        /// Null whenever no stream is loaded; Play creates it on demand and EmptiedPlayer releases
        /// and clears it.
        /// </summary>
        private SeldaNix player;
        /// <summary>
        /// _artwork, _title and _show hold what the last notification showed; ReturnNotif compares
        /// against them to decide whether artwork must be downloaded again.
        /// </summary>
        private Bitmap _artwork;
        private string _title;
        private string _show;
        /// <summary>
        /// Length of the current podcast in seconds, compared with the player position in
        /// UpdateProgress; it is only set when a podcast is loaded.
        /// </summary>
        private int _duration;
        /// <summary>
        /// Podcast track loaded into the player, or null for the live stream and after
        /// EmptiedPlayer; StartTimer creates a timer only while it is set.
        /// </summary>
        private Track _music;
        private System.Threading.Timer _timer;

        /// <summary>
        /// Returning null makes this a started-only service: clients cannot bind and instead send
        /// intents to OnStartCommand.
        /// </summary>
        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        /// <summary>
        /// Compares the intent's action with each NotificationController constant in turn; an
        /// unmatched action does nothing. Play and Pause also rebuild the notification so its
        /// play/pause button matches the new state. Any exception, including one from a null
        /// intent, is logged and Sticky is still returned.
        /// </summary>
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            try
            {
                if (intent.Action == NotificationController.ActionPlay)
                {
                    Play();
                    RefreshNotification();
                }
                else if (intent.Action == NotificationController.ActionPause)
                {
                    Pause();
                    RefreshNotification();
                }
                else if (intent.Action == NotificationController.ActionPrev)
                {
                    // Previous, next, rewind and forward are delegated to App; previous and next
                    // receive the track this service has loaded, which is null in live mode.
                    App.PrevAudioStream(_music);
                }
                else if (intent.Action == NotificationController.ActionNext)
                {
                    App.NextAudioStream(_music);
                }
                else if (intent.Action == NotificationController.ActionRewind)
                {
                    App.RewindAudioStream();
                }
                else if (intent.Action == NotificationController.ActionForward)
                {
                    App.ForwardAudioStream();
                }
                else if (intent.Action == NotificationController.ActionSeek)
                {
                    Seek();
                }
                else if (intent.Action == NotificationController.ActionEmpty)
                {
                    EmptiedPlayer();
                }
                else if (intent.Action == NotificationController.ActionStop)
                {
                    // Stop releases the player and cancels the notification; StopForeground(true)
                    // then leaves the foreground state and removes its notification.
                    Stop();
                    this.StopForeground(true);
                }
            }
            catch (System.Exception ex)
            {
                App.ExceptionDescription(_pageName, "OnStartCommand", ex);
            }

            // Sticky asks Android to recreate the service after it is killed, in which case
            // OnStartCommand may receive a null intent.
            return StartCommandResult.Sticky;
        }

        public override bool StopService(Intent name)
        {
            return base.StopService(name);
        }

        public override void OnCreate()
        {
            base.OnCreate();
            try
            {
                // Stored for SetAudioFocus, SetMediaButton and Stop; if this fails the field stays
                // null and those methods log their exceptions instead.
                this._audioManager = (AudioManager)this.GetSystemService(AudioService);
            }
            catch (System.Exception ex) { App.ExceptionDescription(_pageName, "OnCreate", ex); }
        }

        public override void OnDestroy()
        {
            // Releases the player, the media button receiver and audio focus before the service
            // goes away; it does nothing when no player exists.
            Stop();
            base.OnDestroy();
        }

        /// <summary>
        /// Requests focus with this service as listener, using AudioFocusRequestClass only when the
        /// SDK is strictly above O, so O itself takes the legacy overload. Returns true only for
        /// Granted; a delayed or failed result, or an exception, gives false.
        /// </summary>
        public bool RequestAudioFocus()
        {
            try
            {
                var audioManager = (AudioManager)this.GetSystemService(Context.AudioService);
                AudioFocusRequest result;

                if (Android.OS.Build.VERSION.SdkInt > Android.OS.BuildVersionCodes.O)
                {
                    result = audioManager.RequestAudioFocus(
                        new AudioFocusRequestClass.Builder(AudioFocus.Gain)
                            .SetAudioAttributes(
                                new AudioAttributes.Builder()
                                    .SetLegacyStreamType(Android.Media.Stream.Music)
                                    .Build())
                            .SetOnAudioFocusChangeListener(this)
                            .Build());
                }
                else
                {
                    result = audioManager.RequestAudioFocus(this, Android.Media.Stream.Music, AudioFocus.Gain);
                }

                if (result == AudioFocusRequest.Granted)
                    return true;
            }
            catch (System.Exception ex) { App.ExceptionDescription(_pageName, "RequestAudioFocus", ex); }

            return false;
        }

        /// <summary>
        /// An existing player is reused, so resuming after Pause continues the same stream without
        /// reading the current track again.
        /// </summary>
        public void Play()
        {
            try
            {
                if (player == null)
                {
                    // Shows the buffering indicator; Player_StateChanged hides it once the player
                    // reports the playing state.
                    App.NavigationService.OnAudioStreamBuffering(true);

                    var oPodcast = App.AudioService.CurrentTrack;
                    var oBroadcast = App.GetAudioLiveStream();
                    // A podcast track takes priority: with CurrentTrack null the live stream URL
                    // is used, and with a track set its StreamUrl is used even when a live stream
                    // exists.
                    var audioUrl = oPodcast != null ? oPodcast.StreamUrl : oBroadcast.url;

                    Android.Net.Uri uri = Android.Net.Uri.Parse(audioUrl);

                    if (oPodcast != null)
                    {
                        // Analytics are sent only when the track differs from the loaded one;
                        // EmptiedPlayer clears _music, so playing the same track again after a
                        // stop reports it again.
                        if (_music != oPodcast)
                            App.AnalyticService.SetPodcastFA(oPodcast.Title, oPodcast.Show, oPodcast.StreamUrl);

                        this._music = oPodcast;
                        _duration = oPodcast.Duration;
                    }

                    var seldaNixConfig = new Bundle();
                    seldaNixConfig.PutBoolean(SeldaNix.SettingsTimeshiftEnabled, true);
                    seldaNixConfig.PutString(SeldaNix.SettingsStreamUrl, audioUrl);

                    player = new SeldaNix(this, seldaNixConfig);
                    // Removed again in EmptiedPlayer before the player is released.
                    player.StateChanged += Player_StateChanged;
                }

                if (player != null)
                {
                    player.Play();
                    // Focus and the media button receiver are taken after play starts; the timer
                    // is created only for podcasts, see StartTimer.
                    SetAudioFocus();

                    StartTimer();
                    UpdateUI();
                }
            }
            catch (System.Exception ex) { App.ExceptionDescription(_pageName, "Play", ex); }
        }

        /// <summary>
        /// Keeps the player and _music, so a later Play resumes the same stream; only the progress
        /// timer is stopped.
        /// </summary>
        public void Pause()
        {
            try
            {
                if (player != null)
                {
                    player.Pause();

                    StopTimer();
                    UpdateUI();
                }
            }
            catch (System.Exception ex) { App.ExceptionDescription(_pageName, "Pause", ex); }
        }

        /// <summary>
        /// Does nothing when no player exists, so a second call, as with the Stop action followed
        /// by OnDestroy, returns without effect.
        /// </summary>
        public void Stop()
        {
            try
            {
                if (player != null)
                {
                    // Releases the player first so that UpdateUI refreshes the page with the
                    // stopped state.
                    EmptiedPlayer();

                    UpdateUI();
                    SetMediaButton(false);
                    _audioManager.AbandonAudioFocus(this);

                    // Removes the notification by the id StartForeground used; the pattern match
                    // skips this if the service lookup returns no NotificationManager.
                    if (_context.GetSystemService(Context.NotificationService) is NotificationManager notificationManager)
                        notificationManager.Cancel(_serviceRunningNotifID);
                }
            }
            catch (System.Exception ex) { App.ExceptionDescription(_pageName, "Stop", ex); }
        }

        /// <summary>
        /// Also handles the Empty action directly. Detaching the handler before Stop and Release
        /// keeps state events of a released player from reaching Player_StateChanged. The timer is
        /// stopped even when no player exists.
        /// </summary>
        public void EmptiedPlayer()
        {
            try
            {
                if (player != null)
                {
                    player.StateChanged -= Player_StateChanged;

                    player.Stop();
                    player.Release();
                    player = null;
                    // Clearing _music means the next Play starts no timer until a podcast is
                    // loaded, and resends analytics for that podcast.
                    _music = null;
                }

                StopTimer();
            }
            catch (System.Exception ex) { App.ExceptionDescription(_pageName, "EmptiedPlayer", ex); }
        }

        /// <summary>
        /// CheckStatus runs on a thread pool thread, first after 1000 ms and then every 1000 ms;
        /// for the live stream _music is null and no timer is created.
        /// </summary>
        public void StartTimer()
        {
            try
            {
                if (_music != null)
                {
                    _timer = new System.Threading.Timer(CheckStatus, new System.Object(), 1000, 1000);
                }
            }
            catch (System.Exception ex) { App.ExceptionDescription(_pageName, "StartTimer", ex); }
        }

        /// <summary>
        /// Disposing stops further CheckStatus ticks; resetting to null lets Pause, EmptiedPlayer
        /// and Stop each call this without error.
        /// </summary>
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
            catch (System.Exception ex) { App.ExceptionDescription(_pageName, "StopTimer", ex); }
        }

        public void Seek()
        {
            try
            {
                // The cast applies to CurrentSeek before the multiplication, so seconds are
                // truncated before conversion to milliseconds: a CurrentSeek of 12.7 seeks to
                // 12000.
                if (player != null)
                    player.SeekTo((int)App.AudioService.CurrentSeek * 1000);
            }
            catch (System.Exception ex) { App.ExceptionDescription(_pageName, "Seek", ex); }
        }

        /// <summary>
        /// Catches its own failures so a page refresh error does not abort Play, Pause or Stop.
        /// </summary>
        public void UpdateUI()
        {
            try
            {
                App.NavigationService.UpdateUILivePage();
            }
            catch (System.Exception ex) { App.ExceptionDescription(_pageName, "UpdateUI", ex); }
        }

        /// <summary>
        /// Uses the legacy request overload on every SDK level, unlike RequestAudioFocus. A refused
        /// request is only written to the console; the media button receiver is registered either
        /// way.
        /// </summary>
        public void SetAudioFocus()
        {
            try
            {
                var result = _audioManager.RequestAudioFocus(this,
                                Android.Media.Stream.Music,
                                AudioFocus.Gain);

                if (result != AudioFocusRequest.Granted)
                    System.Console.WriteLine("Could not get audio focus");

                SetMediaButton(true);
            }
            catch (System.Exception ex) { App.ExceptionDescription(_pageName, "SetAudioFocus", ex); }
        }

        public void SetMediaButton(bool isEnabled)
        {
            try
            {
                // The receiver is identified by this package plus the ComponentName value of a
                // newly created MediaButtonBroadcastReceiver.
                var remoteComponent = new ComponentName(PackageName, new MediaButtonBroadcastReceiver().ComponentName);

                if (isEnabled)
                    _audioManager.RegisterMediaButtonEventReceiver(remoteComponent);
                else
                    _audioManager.UnregisterMediaButtonEventReceiver(remoteComponent);
            }
            catch (System.Exception ex) { App.ExceptionDescription(_pageName, "SetMediaButton", ex); }
        }

        /// <summary>
        /// As async void it returns to OnStartCommand at the first await, before the notification
        /// exists, and no caller can observe its exceptions, so they are logged here.
        /// </summary>
        public async void RefreshNotification()
        {
            try
            {
                var notification = await ReturnNotif();
                StartForeground(_serviceRunningNotifID, notification);
            }
            catch (System.Exception ex)
            {
                App.ExceptionDescription(_pageName, "RefreshNotification", ex);
            }
        }

        /// <summary>
        /// Gain resumes only when App reports a stream that is on but halted and the previous
        /// change was not a plain transient loss: after LossTransientCanDuck the flag is false so
        /// Gain resumes, after LossTransient it is true so playback stays paused. Loss stops the
        /// stream; transient losses pause it if it is on.
        /// </summary>
        public void OnAudioFocusChange([GeneratedEnum] AudioFocus focusChange)
        {
            try
            {
                if (focusChange == AudioFocus.Gain)
                {
                    if (App.IsAudioStreamOn
                        && App.IsAudioStreamHalted
                        && !App.IsAudioFocusLossTransient)
                    {
                        App.PlayAudioStream();
                    }
                }
                else if (focusChange == AudioFocus.Loss)
                {
                    App.StopAudioStream();
                }
                else if (focusChange == AudioFocus.LossTransient || focusChange == AudioFocus.LossTransientCanDuck)
                {
                    if (App.IsAudioStreamOn)
                    {
                        App.PauseAudioStream();
                    }

                    App.IsAudioFocusLossTransient = (focusChange == AudioFocus.LossTransient);
                }

                // Runs for every change, so the flag describes only the latest one: true after
                // LossTransient, false after Gain, Loss or LossTransientCanDuck.
                App.IsAudioFocusLossTransient = (focusChange == AudioFocus.LossTransient);
            }
            catch (System.Exception ex)
            {
                App.ExceptionDescription(_pageName, "OnAudioFocusChange", ex);
            }
        }

        /// <summary>
        /// Called on each timer tick through CheckStatus, so it only runs while a podcast timer
        /// exists.
        /// </summary>
        public void UpdateProgress()
        {
            try
            {
                if (player != null)
                {
                    // Position is in milliseconds; with whole-number arithmetic 65400 gives 65
                    // seconds.
                    var seconds = player.Position / 1000;

                    App.CheckAudioStreamIfStillLoading(seconds);
                    // CheckAudioStreamIfStillLoading runs first so it sees every tick; in
                    // TeleRadyo mode the end-of-track and progress handling below is skipped.
                    if (App.AudioService.IsTeleRadyoMode)
                        return;

                    // The track ends once the position reaches or passes the duration, e.g.
                    // duration 300 at position 300000 ms; a duration of 0 ends it on the first
                    // tick.
                    if (_duration <= seconds)
                    {
                        var audioService = App.AudioService;
                        var podcast = audioService.CurrentTrack;

                        // Moves to the next track when AudioService has one; otherwise marks the
                        // stream done before stopping it.
                        if (audioService.IsNextTrackAvailable(podcast))
                            App.NextAudioStream(podcast);
                        else
                        {
                            App.IsAudioStreamDone = true;
                            App.StopAudioStream(podcast);
                        }
                    }
                    else
                    {
                        App.NavigationService.UpdateMusicProgress(seconds);
                    }
                }
            }
            catch (System.Exception ex) { App.ExceptionDescription(_pageName, "UpdateProgress", ex); }
        }

        /// <summary>
        /// Timer callback; ticks are skipped while AudioService reports a seek in progress, so no
        /// progress or end-of-track handling runs then.
        /// </summary>
        public void CheckStatus(System.Object state)
        {
            try
            {
                if (!App.AudioService.IsSeek)
                    UpdateProgress();
            }
            catch (System.Exception ex) { App.ExceptionDescription(_pageName, "CheckStatus", ex); }
        }

        /// <summary>
        /// A non-null CurrentTrack selects podcast mode, using the track's show and cleaned title;
        /// otherwise the live stream's artist and name fill the notification. Only Java exceptions
        /// are caught here and give null; a .NET exception reaches the caller.
        /// </summary>
        public async Task<Android.App.Notification> ReturnNotif()
        {
            try
            {
                var audio = App.GetAudioLiveStream();
                var audioService = App.AudioService;
                var track = audioService.CurrentTrack;
                var isPodcastMode = track != null;

                // Thumbnail uniqueness applies only to podcasts; in live mode it is false, so only
                // a change of show triggers a new artwork download.
                var isUnique = isPodcastMode ? track.IsThumbnailUnique : false;

                var strArtist = (isPodcastMode) ? track.Show : audio.artist;
                var strTitle = (isPodcastMode) ? track.CleanTitle : audio.name;
                var strShow = (isPodcastMode) ? track.Show : audio.name;

                var intent = _context.PackageManager.GetLaunchIntentForPackage(_context.PackageName);
                // Tapping the notification opens the app's launch activity, clearing any
                // activities above it if it is already running.
                intent.AddFlags(ActivityFlags.ClearTop);

                var pendingintent = PendingIntent.GetActivity(_context, 0, intent, PendingIntentFlags.UpdateCurrent);

                // The shown time is the moment of building, so each refresh updates it.
                long timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                var color = Android.Graphics.Color.Rgb(154, 17, 26);

                var mBuilder = new NotificationCompat.Builder(_context, _foregroundChannelId);
                mBuilder.SetSmallIcon(Resource.Drawable.icon)
                        .SetContentIntent(pendingintent)
                        .SetContentTitle(strArtist)
                        .SetContentText(strTitle)
                        .SetColorized(true)
                        .SetShowWhen(true)
                        .SetOngoing(true)
                        .SetColor((int)color)
                        .SetWhen(timestamp);

                // Artwork is fetched again only when the show changes, or when a unique-thumbnail
                // track has a new title; otherwise the cached _artwork is reused, so refreshing
                // the same episode twice downloads the image once.
                var isNewUniqueEpisode = (isUnique && _title != strTitle);

                if ((_show != strShow) || isNewUniqueEpisode)
                {
                    // Unique-thumbnail podcasts use the full artwork, others the small thumbnail;
                    // live mode uses the broadcast logo, or an empty string that yields no bitmap.
                    var thumbnail = (isPodcastMode) ? (isUnique) ? track.Artwork : track.SmallThumbnail : null;
                    var oBroadcast = App.GetAudioLiveStream();
                    var broadcastThumbnail = (oBroadcast != null) ? oBroadcast.logo : string.Empty;

                    await UpdateCurrent(strShow, strTitle, (isPodcastMode) ? thumbnail : broadcastThumbnail);
                }

                // Null when no image was obtained; the notification is then built without a large
                // icon.
                mBuilder.SetLargeIcon(_artwork);

                AddButtonActionCompat(mBuilder, isPodcastMode);

                var mediaStyle = new AndroidX.Media.App.NotificationCompat.MediaStyle();
                // The indices refer to AddButtonActionCompat's order: live adds play/pause, stop;
                // podcast adds rewind, play/pause, forward, stop. The compact view holds at most
                // three, so a podcast shows rewind, play/pause and forward there.
                if (track == null) // always add play/pause for live player
                    mediaStyle.SetShowActionsInCompactView(new int[2] { 0, 1 });
                else
                    mediaStyle.SetShowActionsInCompactView(new int[3] { 0, 1, 2 });

                mBuilder.SetStyle(mediaStyle);

                // Channels exist from Android O on; the channel is created on every build with
                // vibration, sound, lights and badge off, and the builder is pointed at it only
                // when a NotificationManager is available.
                if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.O)
                {
                    var foregroundChan = new NotificationChannel(_foregroundChannelId, "Playback", NotificationImportance.Default)
                    {
                        Importance = NotificationImportance.Default
                    };

                    foregroundChan.EnableVibration(false);
                    foregroundChan.SetSound(null, null);
                    foregroundChan.EnableLights(false);
                    foregroundChan.SetShowBadge(false);

                    if (_context.GetSystemService(NotificationService) is NotificationManager notificationManager)
                    {
                        mBuilder.SetChannelId(_foregroundChannelId);
                        notificationManager.CreateNotificationChannel(foregroundChan);
                    }
                }
                return mBuilder.Build();
            }
            catch (Java.Lang.Exception ex)
            {
                App.ExceptionDescription(_pageName, "ReturnNotif", ex);
                return null;
            }
        }

        /// <summary>
        /// _show and _title are set before the download, so if it fails and _artwork becomes null,
        /// ReturnNotif does not retry until the show or title changes.
        /// </summary>
        private async Task UpdateCurrent(string show, string title, string artwork)
        {
            try
            {
                _show = show;
                _title = title;
                _artwork = await GetImageBitmapFromUrl(artwork);
            }
            catch (Java.Lang.Exception ex)
            {
                App.ExceptionDescription(_pageName, "UpdateCurrent", ex);
            }
        }

        /// <summary>
        /// Returns null for a null or empty URL, a failed request or an empty body, and
        /// BitmapFactory gives null for bytes it cannot decode. A new HttpClient is created and
        /// disposed on each call.
        /// </summary>
        private async Task<Bitmap> GetImageBitmapFromUrl(string url)
        {
            try
            {
                Bitmap imageBitmap = null;

                if (string.IsNullOrEmpty(url))
                    return null;

                using (var webClient = new HttpClient())
                {
                    var imageBytes = await webClient.GetByteArrayAsync(new System.Uri(url));

                    if (imageBytes != null && imageBytes.Length > 0)
                        imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }

                return imageBitmap;
            }
            catch (System.Exception ex)
            {
                App.ExceptionDescription(_pageName, "GetImageBitmapFromUrl", ex);
            }

            return null;
        }

        /// <summary>
        /// The intent targets ServiceIntent, not this class. Every action uses request code 1, so
        /// pending intents differ only by action string; Stop uses CancelCurrent to cancel any
        /// existing Stop intent and issue a new one, the rest update the existing one.
        /// </summary>
        private NotificationCompat.Action GenerateActionCompat(int icon, string title, string intentAction)
        {
            Intent intent = new Intent(_context, typeof(ServiceIntent));
            intent.SetAction(intentAction);
            var flag = PendingIntentFlags.UpdateCurrent;
            if (intentAction.Equals(NotificationController.ActionStop))
            {
                flag = PendingIntentFlags.CancelCurrent;
            }
            PendingIntent pendingIntent = PendingIntent.GetService(_context, 1, intent, flag);
            return new NotificationCompat.Action.Builder(icon, title, pendingIntent).Build();
        }

        /// <summary>
        /// The order of these calls fixes the compact-view indices chosen in ReturnNotif; Play or
        /// Pause is added depending on whether App reports the stream halted.
        /// </summary>
        private void AddButtonActionCompat(NotificationCompat.Builder builder, bool isPodcastMode)
        {
            try
            {
                if (isPodcastMode)
                    builder.AddAction(GenerateActionCompat(Resource.Drawable.btn_rewind, "Rew", NotificationController.ActionRewind));

                if (App.IsAudioStreamHalted)
                    builder.AddAction(GenerateActionCompat(Resource.Drawable.btn_play, "Play", NotificationController.ActionPlay));
                else
                    builder.AddAction(GenerateActionCompat(Resource.Drawable.btn_pause, "Pause", NotificationController.ActionPause));

                if (isPodcastMode)
                    builder.AddAction(GenerateActionCompat(Resource.Drawable.btn_fwd, "Forward", NotificationController.ActionForward));

                builder.AddAction(GenerateActionCompat(Resource.Drawable.btn_stop, "Stop", NotificationController.ActionStop));
            }
            catch (Java.Lang.Exception ex)
            {
                App.ExceptionDescription(_pageName, "AddButtonActionCompat", ex);
            }
        }

        /// <summary>
        /// Subscribed when Play creates the player and removed in EmptiedPlayer; every other state
        /// is ignored.
        /// </summary>
        private void Player_StateChanged(object sender, SeldaNix.StateChangedEventArgs e)
        {
            // Buffering ends when the player reports that it is playing.
            if (e.P0.State == SeldaNix.StatePlaying)
            {
                App.NavigationService.OnAudioStreamBuffering(false);
            }
        }

        #endregion
    }
}
