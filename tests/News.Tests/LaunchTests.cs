/*
 * Launches the Device through Phone.Run and checks the printed start-up state: the activity's
 * theme and orientation lock, the tabbed main page with News selected, the start-up analytics and
 * push setup, and how orientation follows a tablet rotation and a fullscreen video.
 */
using Xunit;

namespace News.Tests
{
    public class LaunchTests
    {
        [Fact]
        public void PhoneLaunchShowsMainTabsLockedToSensorPortrait()
        {
            // Empty options and no commands, so the output holds only the launch and the quit that
            // Phone.Run appends.
            var screen = Phone.Run("");
            Assert.Contains("activity: MainActivity theme=MainTheme2 orientation=SensorPortrait statusbar=-16777216", screen);
            Assert.Contains("MainTabbedPage <CustomTabbedPageRenderer> tabs: *News* | Video | Radio | Podcast | Search", screen);
            Assert.Contains("FA: Logging event: app_open Bundle[{platform=android}]", screen);
            Assert.Contains("google app id: 1:000000000000:android:0000000000000000", screen);
            Assert.Matches("FCM Actual: \\S+", screen);
            Assert.Contains("ImageCircle: initialised", screen);
        }

        [Fact]
        public void TabletLaunchLeavesOrientationUnspecifiedAndRotates()
        {
            var screen = Phone.Run("--tablet", "rotate", "screen");
            Assert.Contains("orientation=Unspecified", screen);
            Assert.Contains("display: 1600x2560 sdk=33 tablet", screen);
            Assert.Contains("display: 2560x1600 sdk=33 tablet held landscape", screen);
        }

        [Fact]
        public void FullscreenVideoTurnsThePhoneAndUnlocksItUntilItEnds()
        {
            var screen = Phone.Run("", "tab 1", "fullscreen on", "screen", "fullscreen off", "screen");
            var entered = screen.IndexOf("requested orientation Landscape");
            Assert.True(entered > 0, screen);
            // The unlock is searched for from the landscape request onward, so it must come after
            // it; IndexOf gives -1 when the text is absent, which fails the check.
            Assert.True(screen.IndexOf("requested orientation Unspecified", entered) > entered, screen);
            Assert.Contains("orientation=Portrait", Phone.After(screen, "screen"));
        }
    }
}
