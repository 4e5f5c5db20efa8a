/*
 * Reads and sets the music stream volume through the system AudioManager, which is fetched again
 * on each call. Values are in the stream's own steps up to GetMax. SetVolume passes flags 0, so no
 * volume panel or sound appears. The getters log any failure and return 0.
 */
using Android.App;
using Android.Content;
using Android.Media;
using News.Models;
using System;

[assembly: Xamarin.Forms.Dependency(typeof(News.Droid.Renderers.VolumeControlRenderer))]
namespace News.Droid.Renderers
{
    public class VolumeControlRenderer : IVolumeControl
    {
        string TAG = "android_VolumeControlRenderer";

        public void SetVolume(int value)
        {
            try
            {
                var audio = (AudioManager)Application.Context.GetSystemService(Context.AudioService);
                // The value is passed to the system as given, with no range check here.
                audio.SetStreamVolume(Android.Media.Stream.Music, value, 0);
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "SetVolume", e);
            }
        }

        public int GetVolume()
        {
            try
            {
                var audio = (AudioManager)Application.Context.GetSystemService(Context.AudioService);
                return audio.GetStreamVolume(Android.Media.Stream.Music);
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "GetVolume", e);
            }
            // Example: with a maximum of 15 a read gives 0 to 15, and 0 is also what a failed read
            // returns.
            return 0;
        }

        public int GetMax()
        {
            try
            {
                var audio = (AudioManager)Application.Context.GetSystemService(Context.AudioService);
                return audio.GetStreamMaxVolume(Android.Media.Stream.Music);
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "GetMax", e);
            }
            return 0;
        }
    }
}
