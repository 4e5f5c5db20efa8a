/*
 * Android implementation of IAudioStreaming that forwards playback commands to the media player
 * service behind TritonService. The first Play binds the service and creates a connection object.
 * When the system calls OnServiceConnected, the connection stores the binder on the renderer and
 * relays the service's cover, status, playing and buffering events to the renderer's private
 * events. Play then waits for that binder, so it has to come first: Pause, Stop, Seek and
 * EmptiedPlayer do nothing while no binder exists. The commands catch errors and log them through
 * App.ExceptionDescription instead of throwing.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Service.QuickSettings;
using Android.Media.Session;
using Android.Widget;
using News.Models;
using News.Droid.Services;
using Plugin.CurrentActivity;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Com.Miredex.Player;
using Android.Media;
using Tile = Android.Service.QuickSettings.Tile;
using Android.Graphics;
using Xamarin.Forms.Platform.Android;
using News.Views;
using Android.Views;
using Plugin.FirebasePushNotification;

[assembly: Xamarin.Forms.Dependency(typeof(News.Droid.Renderers.AudioStreamingRenderer))]
namespace News.Droid.Renderers
{
    public class AudioStreamingRenderer : IAudioStreaming
    {
        /// <summary>
        /// Receives the bind result for one renderer; the renderer reference is its only state.
        /// </summary>
        public class MediaPlayerServiceConnection : Java.Lang.Object, IServiceConnection
        {
            AudioStreamingRenderer _instance;

            private string TAG = "android_MediaPlayerServiceConnection";

            public MediaPlayerServiceConnection(AudioStreamingRenderer renderer)
            {
                try
                {
                    _instance = renderer;
                }
                catch (Exception e)
                {
                    App.ExceptionDescription(TAG, "MediaPlayerServiceConnection", e);
                }
            }

            public void OnServiceConnected(ComponentName name, IBinder service)
            {
                try
                {
                    // A binder of any other type is ignored, which leaves _binder null, so Play's
                    // wait runs out and the stream is stopped.
                    if (service is TritonServiceBinder)
                    {
                        TritonServiceBinder binder = (TritonServiceBinder)service;
                        _instance._binder = binder;

                        // Each relay checks the renderer's event when the service raises it, so
                        // handlers added after connecting are still reached.
                        binder.GetMediaPlayerService().CoverReloaded += (object sender, EventArgs e) =>
                        {
                            if (_instance._coverReloaded != null)
                                _instance._coverReloaded(sender, e);
                        };

                        binder.GetMediaPlayerService().StatusChanged += (object sender, EventArgs e) =>
                        {
                            if (_instance._statusChanged != null)
                                _instance._statusChanged(sender, e);
                        };


                        binder.GetMediaPlayerService().Playing += (object sender, EventArgs e) =>
                        {
                            if (_instance._playing != null)
                                _instance._playing(sender, e);
                        };

                        binder.GetMediaPlayerService().Buffering += (object sender, EventArgs e) =>
                        {
                            if (_instance._buffering != null)
                                _instance._buffering(sender, e);
                        };
                    }
                }
                catch (Exception e)
                {
                    App.ExceptionDescription(TAG, "OnServiceConnected", e);
                }
            }

            /// <summary>
            /// Nothing is cleared here, so _binder keeps its last value after the service
            /// disconnects.
            /// </summary>
            public void OnServiceDisconnected(ComponentName name)
            {
            }
        }

        #region EVENTS
        /// <summary>
        /// These events are reachable only from this class and its nested connection, whose relays
        /// raise them.
        /// </summary>
        private event StatusChangedEventHandler _statusChanged;
        private event CoverReloadedEventHandler _coverReloaded;
        private event BufferingEventHandler _buffering;
        private event PlayingEventHandler _playing;
        #endregion

        #region PARAMS
        /// <summary>
        /// Null until the first Play; once set, later Play calls skip binding and go straight to
        /// the binder wait.
        /// </summary>
        MediaPlayerServiceConnection _mediaPlayerServiceConnection = null;
        /// <summary>
        /// Set only by the connection callback; every command checks it for null before calling the
        /// service.
        /// </summary>
        TritonServiceBinder _binder;
        Intent _mediaPlayerServiceIntent;
        Context _context;
        private string TAG = "android_AudioStreamingRenderer";
        /// <summary>
        /// One-second waits left for the binder. It is reset to 5 after every wait, so each Play
        /// waits at most about five seconds.
        /// </summary>
        private int _checkTimes = 5;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public AudioStreamingRenderer()
        {
            _context = Android.App.Application.Context;
        }

        /// <summary>
        /// Play audio
        /// </summary>
        public async void Play(Track track = null)
        {
            // Because this is async void, callers cannot await the bind wait, and errors surface
            // only through the catch below.
            try
            {
                if (_mediaPlayerServiceConnection == null)
                {
                    // Minimize media player
                    App.AudioService.MinimizeButton(false);

                    // Display loading spinner in center of media player
                    App.NavigationService.OnAudioStreamBuffering(true);

                    _mediaPlayerServiceIntent = new Intent(_context, typeof(TritonService));

                    _mediaPlayerServiceConnection = new MediaPlayerServiceConnection(this);

                    // AutoCreate starts the service if needed; the binder arrives later through
                    // OnServiceConnected, not from this call.
                    _context.BindService(_mediaPlayerServiceIntent, _mediaPlayerServiceConnection, Bind.AutoCreate);
                }

                // Retry checkTimes in a second interval until binder is ready before player play audio
                while (_binder == null && _checkTimes > 0)
                {
                    // Example: if the binder arrives 2.5 seconds after binding, the loop sleeps
                    // three times and _checkTimes reaches 2 before the reset.
                    await Task.Delay(1000);
                    _checkTimes--;
                }

                // Continue check binder is ready or not
                if (_binder != null)
                {
                    _checkTimes = 5;
                    // The track is passed on as given, so the default null track is forwarded
                    // unchanged.
                    await _binder.GetMediaPlayerService().Play(track);
                }
                else
                {
                    // Stop player; the next play waits for the binder again.
                    _checkTimes = 5;
                    App.StopAudioStream();
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "Play", e);
            }
        }

        /// <summary>
        /// Pause audio
        /// </summary>
        public async void Pause()
        {
            try
            {
                if (_binder != null)
                {
                    await _binder.GetMediaPlayerService().Pause();
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "Pause", e);
            }
        }

        /// <summary>
        /// Stop audio
        /// </summary>
        public async void Stop()
        {
            try
            {
                if (_binder != null)
                {
                    await _binder.GetMediaPlayerService().Stop();
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "Stop", e);
            }
        }

        /// <summary>
        /// Get audio state
        /// </summary>
        public bool IsPlaying()
        {
            // Always reports not playing; the service is not consulted.
            return false;
        }

        /// <summary>
        /// Asks the service to empty its player; unlike Pause and Stop, the call is not awaited.
        /// </summary>
        public void EmptiedPlayer()
        {
            try
            {
                if (_binder != null)
                {
                    _binder.GetMediaPlayerService().Empty();
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "EmptiedPlayer", e);
            }
        }

        public void Seek(float value)
        {
            try
            {
                if (_binder != null)
                {
                    // The float position is truncated toward zero, e.g. 12.9 becomes 12.
                    _binder.GetMediaPlayerService().Seek((int)value);
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "Seek", e);
            }
        }

        public void RemoveNotification()
        {
            try
            {
                NotificationManager notificationManager = _context.GetSystemService(Context.NotificationService) as NotificationManager;
                // Cancels this app's notification with id 9000; a null manager throws here and is
                // logged.
                notificationManager.Cancel(9000);
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "RemoveNotification", e);
            }
        }
    }
}
