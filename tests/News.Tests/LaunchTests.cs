using Xunit;

namespace News.Tests
{
    public class LaunchTests
    {
        [Fact]
        public void PhoneLaunchShowsMainTabsLockedToSensorPortrait()
        {
            var screen = Phone.Run("");
            Assert.Contains("activity: MainActivity theme=MainTheme2 orientation=SensorPortrait", screen);
            Assert.Contains("MainTabbedPage <CustomTabbedPageRenderer> tabs:", screen);
            Assert.Contains("app_open", screen);
            Assert.Contains("google app id: 1:000000000000:android:0000000000000000", screen);
            Assert.Contains("FCM Actual: ", screen);
        }

        [Fact]
        public void TabletLaunchLeavesOrientationUnspecified()
        {
            var screen = Phone.Run("--tablet");
            Assert.Contains("orientation=Unspecified", screen);
            Assert.Contains("tablet", screen);
        }
    }
}
