/*
 * Shows or hides the system bars by editing the current activity's SystemUiVisibility flags. show
 * clears hide-navigation, low-profile, fullscreen and immersive-sticky, and hide sets the same
 * four. Other bits are kept because each method reads the value, changes only these bits and
 * writes it back.
 */
using News.Models;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(News.Droid.Renderers.StatusBarAndroid))]
namespace News.Droid.Renderers
{
    public class StatusBarAndroid : IStatusBar
    {
        public void show()
        {
            // Forms.Context has to be an Activity here; otherwise the cast throws, and nothing
            // catches it.
            var flags = (int)(((Android.App.Activity) Xamarin.Forms.Forms.Context).Window.DecorView.SystemUiVisibility);
            flags &= ~(int)Android.Views.SystemUiFlags.HideNavigation;
            flags &= ~(int)Android.Views.SystemUiFlags.LowProfile;
            flags &= ~(int)Android.Views.SystemUiFlags.Fullscreen;
            flags &= ~(int)Android.Views.SystemUiFlags.ImmersiveSticky;
            ((Android.App.Activity) Xamarin.Forms.Forms.Context).Window.DecorView.SystemUiVisibility = (Android.Views.StatusBarVisibility)flags;
        }
        public void hide()
        {
            var flags = (int)(((Android.App.Activity) Xamarin.Forms.Forms.Context).Window.DecorView.SystemUiVisibility);
            flags |= (int)Android.Views.SystemUiFlags.LowProfile;
            flags |= (int)Android.Views.SystemUiFlags.HideNavigation;
            // Immersive sticky lets a swipe reveal the bars briefly before they hide again.
            flags |= (int)Android.Views.SystemUiFlags.ImmersiveSticky;
            flags |= (int)Android.Views.SystemUiFlags.Fullscreen;
            ((Android.App.Activity) Xamarin.Forms.Forms.Context).Window.DecorView.SystemUiVisibility = (Android.Views.StatusBarVisibility)flags;
        }
    }
}
