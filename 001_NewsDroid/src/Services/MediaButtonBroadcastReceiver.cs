/*
 * Receives media-button broadcasts and turns headset or media keys into App audio commands, the
 * same way RemoteControlBroadcastReceiver does, but only while App.AndroidHeadsetRemoteEnabled is
 * true. AudioSource.SetMediaButton registers this class with the AudioManager by its Java class
 * name.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Java.Lang;

namespace News.Droid.Services
{
    [BroadcastReceiver(Exported = true)]
    [IntentFilter(new string[] { Intent.ActionMediaButton })]
    public class MediaButtonBroadcastReceiver : BroadcastReceiver
    {
        public string ComponentName => Class.Name;

        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                if (intent.Action != Intent.ActionMediaButton)
                {
                    return;
                }
                // The flag is cleared before the key is read, so one broadcast is acted on each
                // time the flag is set; later presses are ignored until other code sets it to true
                // again.
                if (App.AndroidHeadsetRemoteEnabled)
                {
                    App.AndroidHeadsetRemoteEnabled = false;
                    var key = (KeyEvent)intent.GetParcelableExtra(Intent.ExtraKeyEvent);

                    if (key != null)
                    {
                        // The hook and play/pause keys toggle playback, while play, pause and stop
                        // call their own App methods; other key codes do nothing.
                        switch (key.KeyCode)
                        {
                            case global::Android.Views.Keycode.Headsethook:
                                App.PlayPauseAudioStream();
                                break;
                            case global::Android.Views.Keycode.MediaPlayPause:
                                App.PlayPauseAudioStream();
                                break;

                            case global::Android.Views.Keycode.MediaPlay:
                                App.PlayAudioStream();
                                break;
                            case global::Android.Views.Keycode.MediaPause:
                                App.PauseAudioStream();
                                break;
                            case global::Android.Views.Keycode.MediaStop:
                                App.StopAudioStream();
                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription("MediaButtonBroadcastReceiver", "OnReceive", e);
            }
        }
    }
}
