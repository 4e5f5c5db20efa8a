/*
 * A platform effect registered as "News.NoShiftEffect" that makes the bottom navigation bar show
 * labels on all items. It looks for a bottom navigation view at child index 1 of the container's
 * first child; if either lookup finds another view type, nothing changes.
 */
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AResource = Android.Resource;

[assembly: Xamarin.Forms.ResolutionGroupName("News")]
[assembly: Xamarin.Forms.ExportEffect(typeof(News.Droid.Renderers.AndroidNoShiftEffect), "NoShiftEffect")]
namespace News.Droid.Renderers
{
    public class AndroidNoShiftEffect : PlatformEffect
    {
        /// <summary>
        /// The Material bottom navigation label mode that labels every item.
        /// </summary>
        private const int LabelVisibilityLabeled = 1;

        protected override void OnAttached()
        {
            var parent = Container.GetChildAt(0) as ViewGroup;
            if (parent == null)
            {
                return;
            }
            
            var menu = parent.GetChildAt(1) as Google.Android.Material.BottomNavigation.BottomNavigationView;
            if (menu == null)
            {
                return;
            }
            
            menu.LabelVisibilityMode = LabelVisibilityLabeled;
        }
        
        protected override void OnDetached()
        {
        }
    }
}
