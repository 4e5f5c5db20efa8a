/*
 * Runs the playback notification as a foreground service and reacts to transport commands and
 * audio focus changes. OnStartCommand dispatches on the intent's action: play and pause also
 * rebuild the notification, stop leaves the foreground state, and the other actions go to App.
 * RefreshNotification awaits ReturnNotif, which picks podcast or live-stream metadata, reuses or
 * downloads the artwork, adds buttons through AddButtonActionCompat and GenerateActionCompat, and
 * posts the result under a fixed notification ID. Those buttons send PendingIntents to
 * ServiceIntent, not to this service. Audio focus changes are mapped onto App's play, pause and
 * stop calls.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Core.App;
using News.Models;
using News.Services;
using System;
using System.Net;
using System.Threading.Tasks;

namespace News.Droid.Services
{
    [Service(Exported = true)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:API naming conventions", Justification = "<Pending>")]
    public class AudioSource : Service, AudioManager.IOnAudioFocusChangeListener
    {
        /// <summary>
        /// Fixed ID passed to StartForeground, so each refresh replaces the same notification
        /// instead of adding another one.
        /// </summary>
        private const int _serviceRunningNotifID = 9000;
        private AudioManager _audioManager;
        /// <summary>
        /// Static application context used for the notification builder, the package manager and
        /// the notification service, separate from the service instance.
        /// </summary>
        private static Context _context = Android.App.Application.Context;
        /// <summary>
        /// The builder and the channel created on Oreo and later both use this ID, and the two must
        /// match for the notification to appear on that channel.
        /// </summary>
        private static string _foregroundChannelId = "9001";
        /// <summary>
        /// Large icon kept between refreshes; together with _currentShow it limits artwork
        /// downloads to the times when the show changes.
        /// </summary>
        private Bitmap _currentArtwork;
        private string _currentShow;
        private int _duration;
        private Track _music;
        private string _pageName = "android_AudioSource";
        private System.Threading.Timer _timer;

        /// <summary>
        /// Returning null means the service can't be bound and is used only through started
        /// intents.
        /// </summary>
        public override IBinder OnBind(Intent intent)
        {
            return null;
        }
        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            try
            {
                // Play and Pause rebuild the notification afterwards so that the play/pause button
                // shows the new state; Prev and Next pass _music, the track held by this service.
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
                    // Leaves the foreground state, and the true argument also removes the
                    // notification.
                    Stop();
                    StopForeground(true);
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription(_pageName, "OnStartCommand", e);
            }

            // Sticky asks the system to recreate the service after it has been killed.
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
                // Kept for SetAudioFocus and SetMediaButton, which use this cached manager instead
                // of looking it up again.
                _audioManager = (AudioManager)GetSystemService(AudioService);
            }
            catch (Exception e)
            {
                App.ExceptionDescription(_pageName, "OnCreate", e);
            }
        }
        public override void OnDestroy()
        {
            Stop();
            base.OnDestroy();
        }
        /// <summary>
        /// Returns true only when the request is granted; a refusal, a delayed grant or an
        /// exception all give false. Above Oreo the request is built as an AudioFocusRequest with
        /// music-stream attributes and this object as the listener; on Oreo itself and earlier the
        /// legacy overload is used.
        /// </summary>
        public bool RequestAudioFocus()
        {
            try
            {
                var audioManager = (AudioManager)GetSystemService(AudioService);
                AudioFocusRequest res;

                if (Build.VERSION.SdkInt > BuildVersionCodes.O)
                {
                    var attr = new AudioAttributes.Builder()
                        .SetLegacyStreamType(Stream.Music)
                        .Build();

                    var focusRequest = new AudioFocusRequestClass.Builder(AudioFocus.Gain)
                        .SetAudioAttributes(attr)
                        .SetOnAudioFocusChangeListener(this)
                        .Build();

                    res = audioManager.RequestAudioFocus(focusRequest);
                }
                else
                    res = audioManager.RequestAudioFocus(this, Stream.Music, AudioFocus.Gain);

                if (res == AudioFocusRequest.Granted)
                    return true;
            }
            catch (Exception e)
            {
                App.ExceptionDescription(_pageName, "RequestAudioFocus", e);
            }

            return false;
        }
        public void Play()
        {
        }
        public void Pause()
        {
        }
        public void Stop()
        {
        }
        /// <summary>
        /// Only stops the progress timer, and any error is logged.
        /// </summary>
        public void EmptiedPlayer()
        {
            try
            {
                StopTimer();
            }
            catch (Exception e)
            {
                App.ExceptionDescription(_pageName, "EmptiedPlayer", e);
            }
        }
        /// <summary>
        /// The first tick comes after one second and then one every second, calling CheckStatus on
        /// a thread-pool thread; no timer starts while _music is null.
        /// </summary>
        public void StartTimer()
        {
            try
            {
                if (_music != null)
                {
                    _timer = new System.Threading.Timer(CheckStatus, new object(), 1000, 1000);
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription(_pageName, "StartTimer", e);
            }
        }
        public void StopTimer()
        {
            try
            {
                // Disposes the timer and clears the field so a later StartTimer creates a new one;
                // with no timer the call does nothing.
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription(_pageName, "StopTimer", e);
            }
        }
        public void Seek()
        {
        }
        public void UpdateUI()
        {
            try
            {
                App.NavigationService.UpdateUILivePage();
            }
            catch (Exception e)
            {
                App.ExceptionDescription(_pageName, "UpdateUI", e);
            }
        }
        /// <summary>
        /// Unlike RequestAudioFocus, this always uses the legacy request on the cached
        /// AudioManager, and it registers the media button receiver even when focus is refused,
        /// only writing a console message.
        /// </summary>
        public void SetAudioFocus()
        {
            // Request audio focus
            try
            {
                AudioFocusRequest result = _audioManager.RequestAudioFocus(this,
                        Stream.Music, AudioFocus.Gain);
                if (result != AudioFocusRequest.Granted)
                {
                    System.Console.WriteLine("Could not get audio focus");
                }

                // Set the component to respond to media buttons
                SetMediaButton(true);
            }
            catch (Exception e)
            {
                App.ExceptionDescription(_pageName, "SetAudioFocus", e);
            }
        }
        public void SetMediaButton(bool isEnabled)
        {
            try
            {
                // The receiver is created only to read its Java class name for a ComponentName
                // within this package.
                ComponentName component = new ComponentName(this.PackageName, new MediaButtonBroadcastReceiver().ComponentName);

                if (isEnabled)
                    _audioManager.RegisterMediaButtonEventReceiver(component);
                else
                    _audioManager.UnregisterMediaButtonEventReceiver(component);
            }
            catch (Exception e)
            {
                App.ExceptionDescription(_pageName, "SetMediaButton", e);
            }
        }
        /// <summary>
        /// async void, so callers don't wait for the notification; errors from ReturnNotif or
        /// StartForeground are logged here.
        /// </summary>
        public async void RefreshNotification()
        {
            try
            {
                Notification notif = await ReturnNotif();
                StartForeground(_serviceRunningNotifID, notif);
            }
            catch (Exception e)
            {
                App.ExceptionDescription(_pageName, "RefreshNotification", e);
            }
        }
        /// <summary>
        /// Gaining focus resumes only a stream that is on and halted, a permanent loss stops the
        /// stream, and a transient loss, with or without permission to duck, pauses a stream that
        /// is on.
        /// </summary>
        public void OnAudioFocusChange([GeneratedEnum] AudioFocus focusChange)
        {
            try
            {
                switch (focusChange)
                {
                    case AudioFocus.Gain:
                        if (App.IsAudioStreamOn && App.IsAudioStreamHalted)
                        {
                            App.PlayAudioStream();
                        }
                        break;

                    case AudioFocus.Loss:
                        App.StopAudioStream();
                        break;

                    case AudioFocus.LossTransient:
                    case AudioFocus.LossTransientCanDuck:
                        if (App.IsAudioStreamOn)
                        {
                            App.PauseAudioStream();
                        }
                        break;
                    case AudioFocus.None: break;
                    default: break;
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription(_pageName, "OnAudioFocusChange", e);
            }
        }
        public void UpdateProgress()
        {
        }
        /// <summary>
        /// Timer callback; progress is not updated while App.AudioService reports a seek in
        /// progress.
        /// </summary>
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
                App.ExceptionDescription(_pageName, "CheckStatus", e);
            }
        }
        /// <summary>
        /// Podcast mode is chosen when App.AudioService has a current track; otherwise the title,
        /// text and artwork come from the live stream.
        /// </summary>
        public async Task<Notification> ReturnNotif()
        {
            try
            {
                AudioLiveStream liveStream = App.GetAudioLiveStream();
                AudioService audioService = App.AudioService;
                Track track = audioService.CurrentTrack;

                bool isPodcastMode = track != null;

                string artwork = "";
                string artist = "";
                string name = "";
                string show = "";

                if (isPodcastMode)
                {
                    artist = track.Show;
                    artwork = track.SmallThumbnail;
                    name = track.CleanTitle;
                    show = track.Show;
                }
                else
                {
                    artwork = liveStream.artwork;
                    artist = liveStream.artist;
                    name = liveStream.name;
                    show = liveStream.name;
                }

                // Tapping the notification opens the app's launch activity, and ClearTop removes
                // activities above an existing instance of it.
                Intent intent = _context.PackageManager.GetLaunchIntentForPackage(_context.PackageName);
                intent.AddFlags(ActivityFlags.ClearTop);
                PendingIntent openNotif = PendingIntent.GetActivity(_context, 0, intent, PendingIntentFlags.UpdateCurrent);

                //Instantiate the Builder
                long unixTimestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

                // Tint applied through SetColor together with SetColorized; SetWhen is given the
                // current time in milliseconds since the Unix epoch.
                Android.Graphics.Color color = Android.Graphics.Color.Rgb(154, 17, 26);

                NotificationCompat.Builder mBuilder = new NotificationCompat.Builder(_context, _foregroundChannelId)
                           .SetSmallIcon(Resource.Drawable.IconTransparentWithPad)
                           .SetContentIntent(openNotif)
                           .SetContentTitle(artist)
                           .SetContentText(name)
                           .SetColorized(true)
                           .SetShowWhen(true)
                           .SetOngoing(true)
                           .SetColor((int)color)
                           .SetWhen(unixTimestamp);

                // Artwork is downloaded only when the show differs from the one last shown; for
                // example, two refreshes for the same podcast show download once and then reuse
                // _currentArtwork. In live mode the stream's logo is downloaded instead of its
                // artwork field.
                if (_currentShow != show)
                {
                    string logo = liveStream != null ? liveStream.logo : string.Empty;
                    _currentShow = isPodcastMode ? track.Show : liveStream.name;
                    _currentArtwork = await GetImageBitmapFromUrl(isPodcastMode ? artwork : logo);
                }

                mBuilder.SetLargeIcon(_currentArtwork);
                AddButtonActionCompat(mBuilder, isPodcastMode);

                // Setup media style
                AndroidX.Media.App.NotificationCompat.MediaStyle style = new AndroidX.Media.App.NotificationCompat.MediaStyle();

                // The compact view indices must match the order from AddButtonActionCompat. The
                // live stream has two actions (Play/Pause, Stop); a podcast has four (Rew,
                // Play/Pause, Forward, Stop), of which the compact view holds the first three.
                if (track == null)
                {
                    style.SetShowActionsInCompactView(0, 1);
                }
                else
                {
                    style.SetShowActionsInCompactView(0, 1, 2);
                }

                mBuilder.SetStyle(style);

                // On Oreo and later the channel is created on every build; creating a channel
                // whose ID already exists does not add a second one.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                {
                    NotificationChannel notificationChannel = new NotificationChannel(_foregroundChannelId, "Playback", NotificationImportance.Default)
                    {
                        Importance = NotificationImportance.Default
                    };
                    notificationChannel.EnableVibration(false);
                    notificationChannel.SetSound(null, null);
                    notificationChannel.EnableLights(false);
                    notificationChannel.SetShowBadge(false);

                    NotificationManager notificationManager = _context.GetSystemService(Context.NotificationService) as NotificationManager;
                    if (notificationManager != null)
                    {
                        mBuilder.SetChannelId(_foregroundChannelId);
                        notificationManager.CreateNotificationChannel(notificationChannel);
                    }
                }
                return mBuilder.Build();
            }
            catch (Java.Lang.Exception e)
            {
                // Java exceptions are logged and give a null notification, while other exception
                // types pass up to RefreshNotification.
                App.ExceptionDescription(_pageName, "ReturnNotif", e);
                return null;
            }
        }

        /// <summary>
        /// If the download fails (or there is no address), the app icon is returned. An empty
        /// download returns null instead.
        /// </summary>
        private async Task<Bitmap> GetImageBitmapFromUrl(string url)
        {
            try
            {
                Bitmap imageBitmap = null;
                using (WebClient webClient = new WebClient())
                {
                    var imageBytes = await webClient.DownloadDataTaskAsync(new Uri(url));
                    // DecodeByteArray returns null when the bytes are not a decodable image, so
                    // non-empty data can still produce null.
                    if (imageBytes != null && imageBytes.Length > 0)
                    {
                        imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                    }
                }
                return imageBitmap;
            }
            catch (Exception e)
            {
                App.ExceptionDescription(_pageName, "GetImageBitmapFromUrl", e);
            }
            return BitmapFactory.DecodeResource(_context.Resources, Resource.Mipmap.icon);
        }

        /// <summary>
        /// Every button targets ServiceIntent with request code 1, and the PendingIntents stay
        /// distinct because their intents carry different actions. Stop uses CancelCurrent, so its
        /// earlier PendingIntent is cancelled and a new one is made, while the other buttons update
        /// their existing one.
        /// </summary>
        private NotificationCompat.Action GenerateActionCompat(int icon, string title, string intentAction)
        {
            Intent intent = new Intent(_context, typeof(ServiceIntent));
            intent.SetAction(intentAction);

            PendingIntentFlags flags = PendingIntentFlags.UpdateCurrent;

            if (intentAction.Equals(NotificationController.ActionStop))
            {
                flags = PendingIntentFlags.CancelCurrent;
            }

            PendingIntent pendingIntent = PendingIntent.GetService(_context, 1, intent, flags);
            return new NotificationCompat.Action.Builder(icon, title, pendingIntent).Build();
        }
        /// <summary>
        /// The play/pause slot shows Play while App.IsAudioStreamHalted is true and Pause
        /// otherwise, so it offers the opposite of the current state; a Java exception stops
        /// further buttons from being added and is logged.
        /// </summary>
        private void AddButtonActionCompat(NotificationCompat.Builder builder, bool isPodcastMode)
        {
            try
            {
                //Rewind
                if (isPodcastMode)
                {
                    builder.AddAction(GenerateActionCompat(Android.Resource.Drawable.IcMediaRew, "Rew", NotificationController.ActionRewind));
                }

                //Play Or Pause
                if (App.IsAudioStreamHalted)
                {
                    builder.AddAction(GenerateActionCompat(Android.Resource.Drawable.IcMediaPlay, "Play", NotificationController.ActionPlay));
                }
                else
                {
                    builder.AddAction(GenerateActionCompat(Android.Resource.Drawable.IcMediaPause, "Pause", NotificationController.ActionPause));
                }

                //Forward
                if (isPodcastMode)
                {
                    builder.AddAction(GenerateActionCompat(Android.Resource.Drawable.IcMediaFf, "Forward", NotificationController.ActionForward));
                }

                builder.AddAction(GenerateActionCompat(Resource.Drawable.stop, "Stop", NotificationController.ActionStop));
            }
            catch (Java.Lang.Exception e)
            {
                App.ExceptionDescription(_pageName, "AddButtonActionCompat", e);
            }
        }
    }
}
