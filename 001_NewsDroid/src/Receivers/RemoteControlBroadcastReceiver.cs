/*
 * Handles media-button broadcasts by reading the attached key event and mapping it onto App's
 * audio stream controls. A broadcast with any other action returns at once, and any exception is
 * logged through App.ExceptionDescription instead of being thrown.
 */
using Android.App;
using Android.Content;
using Java.Lang;

namespace News.Droid.Receivers
{
    [BroadcastReceiver(Exported = true)]
    [IntentFilter(new string[] { Intent.ActionMediaButton })]
    public class RemoteControlBroadcastReceiver : BroadcastReceiver
    {
        // Java class name of this receiver, usable when building a ComponentName for it.
        public string ComponentName => Class.Name;

        public override void OnReceive(Context context, Intent intent)
        {
            try
            {
                if (intent.Action != Intent.ActionMediaButton)
                {
                    return;
                }
                // The key event arrives as a parcelable extra; when it is absent, the broadcast
                // does nothing.
                var key = (Android.Views.KeyEvent)intent.GetParcelableExtra(Intent.ExtraKeyEvent);

                if (key != null)
                {
                    // The headset hook and play/pause keys both toggle playback, while play, pause
                    // and stop each map to their own App call; any other key code is ignored.
                    switch (key.KeyCode)
                    {
                        case Android.Views.Keycode.Headsethook:
                            App.PlayPauseAudioStream();
                            break;
                        case Android.Views.Keycode.MediaPlayPause:
                            App.PlayPauseAudioStream();
                            break;

                        case Android.Views.Keycode.MediaPlay:
                            App.PlayAudioStream();
                            break;
                        case Android.Views.Keycode.MediaPause:
                            App.PauseAudioStream();
                            break;
                        case Android.Views.Keycode.MediaStop:
                            App.StopAudioStream();
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription("RemoteControlBroadcastReceiver", "OnReceive", e);
            }
        }
    }
}
