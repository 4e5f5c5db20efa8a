/*
 * Reaches the platform services through the Device's call command and checks what they print:
 * volume, voice search, toasts, status bar flags, advertising id, API level, remote config and
 * base URL. Return values appear as 'result: ' lines, which Results collects in printed order.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace News.Tests
{
    /// <summary>The platform services shared code reaches through DependencyService.</summary>
    public class PlatformServiceTests
    {
        [Fact]
        public void VolumeKeysChangeTheMusicStreamAndTheLivePageShowsIt()
        {
            // The radio plays before the key press, so VolumeUp acts on the music stream; 7 to 8
            // is one step, and the live page then shows 8 of a maximum of 15.
            var screen = Phone.Run("", "tab 2", "tap Play live radio", "key VolumeUp", "screen",
                "call IVolumeControl.SetVolume 3", "call IVolumeControl.GetVolume", "call IVolumeControl.GetMax");
            Assert.Contains("STREAM_MUSIC volume 7 -> 8", screen);
            Assert.Contains("label: Volume 8/15", screen);
            Assert.Contains("result: 3", screen);
            // GetVolume reads back the 3 just set, and GetMax gives the same 15 the label shows.
            Assert.Contains("result: 15", screen);
        }

        [Fact]
        public void VoiceSearchPutsTheFirstMatchInTheSearchBoxAndACancelChangesNothing()
        {
            // The second recognition ends with an empty say, and the last screen must still hold
            // the first phrase.
            var screen = Phone.Run("", "tab 4", "call ISpeechToText.StartSpeechToText", "say hello world", "screen",
                "call ISpeechToText.StartSpeechToText", "say", "screen");
            Assert.Contains("android.speech.action.RECOGNIZE_SPEECH", screen);
            // The recognizer is started for a result with request code 10.
            Assert.Contains("for result 10", screen);
            var last = Phone.After(screen, "screen");
            Assert.Contains("search: <hello world>", last);
        }

        [Fact]
        public void ToastsShowTheirText()
        {
            // Quotes keep 'good bye' as one argument.
            var screen = Phone.Run("", "call IMessage.ShortAlert hello", "call IMessage.LongAlert \"good bye\"");
            Assert.Contains("Toast: hello (Short)", screen);
            Assert.Contains("Toast: good bye (Long)", screen);
        }

        [Fact]
        public void StatusBarHideSetsTheImmersiveFlagsAndShowClearsThem()
        {
            var screen = Phone.Run("", "call IStatusBar.hide", "screen", "call IStatusBar.show", "screen");
            // Slicing between the two call markers keeps the hide output apart from the show
            // output, which must read flags 0.
            var hidden = screen.IndexOf("> call IStatusBar.hide");
            var shown = screen.IndexOf("> call IStatusBar.show");
            Assert.Contains("ui-flags=4103", screen.Substring(hidden, shown - hidden));
            Assert.Contains("ui-flags=0", screen.Substring(shown));
        }

        [Fact]
        public void AdvertisingIdIsNullBeforeTheRefreshAndWhileTrackingIsLimited()
        {
            // The first read comes before any refresh and gives null; the half-second wait lets
            // the refresh finish before the second read.
            var screen = Phone.Run("", "call IAdInfo.GetAdvertisementId", "call IAdInfo.RefreshInfo", "wait 0.5", "call IAdInfo.GetAdvertisementId");
            Assert.Contains("result: null", screen);
            Assert.Contains("result: 6f1c2e9a-4b7d-4e21-9a53-0c8d2f7b1e64", screen);
            // A separate Device with limited ad tracking refreshes too, yet its id stays null.
            var limited = Phone.Run("--limit-ad-tracking", "call IAdInfo.RefreshInfo", "wait 0.5", "call IAdInfo.GetAdvertisementId");
            Assert.Contains("result: null", limited);
        }

        [Fact]
        public void DeviceLevelComparesTheApiLevelAndRejectsText()
        {
            var screen = Phone.Run("--sdk 25", "call IDeviceLevel.ShouldForceUpdate 26", "call IDeviceLevel.ShouldForceUpdate 25", "call IDeviceLevel.ShouldForceUpdate x");
            // With --sdk 25, the argument 26 gives False, 25 gives True, and the text x gives
            // False rather than an error.
            Assert.Equal(new[] { "False", "True", "False" }, Results(screen));
        }

        [Fact]
        public void RemoteConfigReadsFetchedValuesAndBuildsTheForceUpdate()
        {
            var screen = Phone.Run("", "call IRemoteConfig.GetString featured_video_id", "call IRemoteConfig.GetNumber android_build",
                "call IRemoteConfig.GetBool android_isForceUpdate", "call IRemoteConfig.GetForceUpdate android", "call IBaseUrl.Get");
            Assert.Contains("result: a1B2c3D4e5F", screen);
            Assert.Contains("result: 42", screen);
            Assert.Contains("result: True", screen);
            // GetForceUpdate android builds one JSON object from the android remote values; its
            // build is the same 42 that GetNumber android_build returns.
            Assert.Contains("\"shouldForceUpdate\":true", screen);
            Assert.Contains("\"build\":42", screen);
            Assert.Contains("\"version\":\"2.1.0\"", screen);
            Assert.Contains("\"text\":\"A new version is ready.\"", screen);
            Assert.Contains("result: https://news.lantemex.com", screen);
        }

        [Fact]
        public void ForceUpdateForAKeyWithNoVersionRetriesSevenTimesThenIsNull()
        {
            var screen = Phone.Run("", "call IRemoteConfig.GetForceUpdate ios");
            // Counting only after the call leaves out fetches made at launch: the ios key has no
            // version, so seven fetches run before the null result.
            var after = Phone.After(screen, "call IRemoteConfig.GetForceUpdate");
            Assert.Contains("result: null", after);
            Assert.Equal(7, Regex.Matches(after, "FirebaseRemoteConfig: fetch").Count);
        }

        /// <summary>
        /// Takes the text after each 'result: ' up to the next whitespace, so a multi-word result
        /// keeps only its first word.
        /// </summary>
        static string[] Results(string screen)
        {
            var found = Regex.Matches(screen, "result: (\\S+)");
            var values = new string[found.Count];
            for (int i = 0; i < found.Count; i++) values[i] = found[i].Groups[1].Value;
            return values;
        }
    }
}
