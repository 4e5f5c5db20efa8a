// Stand-in for Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer (Xamarin.Forms.Platform.Android.dll), bottom tabs.
using System.Collections.Specialized;
using System.ComponentModel;
using Android.Content;
using Android.Views;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Navigation;
using AFrameLayout = Android.Widget.FrameLayout;
using ARelativeLayout = Android.Widget.RelativeLayout;
using LayoutRules = Android.Widget.LayoutRules;

namespace Xamarin.Forms.Platform.Android.AppCompat
{
    // Native shape: this > RelativeLayout > [0] FrameLayout (page container), [1] BottomNavigationView (one item per child page).
    public class TabbedPageRenderer : VisualElementRenderer<TabbedPage>, NavigationBarView.IOnItemSelectedListener
    {
        ARelativeLayout _relativeLayout;
        BottomNavigationView _bottomNavigationView;
        Page _previousPage;

        public TabbedPageRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);
            if (e.OldElement != null) ((INotifyCollectionChanged)e.OldElement.Children).CollectionChanged -= OnChildrenChanged;
            if (e.NewElement == null) return;
            if (_relativeLayout == null)
            {
                _relativeLayout = new ARelativeLayout(Context);
                // The page container stays empty in this stub, whereas the real renderer shows the
                // child pages' views in its page area; only the tab bar is built here.
                _relativeLayout.AddView(new AFrameLayout(Context), new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent));
                _bottomNavigationView = new BottomNavigationView(Context);
                var bottom = new ARelativeLayout.LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
                bottom.AddRule(LayoutRules.AlignParentBottom);
                _relativeLayout.AddView(_bottomNavigationView, bottom);
                AddView(_relativeLayout, new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent));
                _bottomNavigationView.SetOnItemSelectedListener(this);
            }
            ((INotifyCollectionChanged)e.NewElement.Children).CollectionChanged += OnChildrenChanged;
            _previousPage = e.NewElement.CurrentPage;
            SetupMenu();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName != nameof(TabbedPage.CurrentPage)) return;
            if (_previousPage != Element.CurrentPage)
            {
                ((IPageController)_previousPage)?.SendDisappearing();
                _previousPage = Element.CurrentPage;
                ((IPageController)_previousPage)?.SendAppearing();
            }
            UpdateSelectedItem();
        }

        public bool OnNavigationItemSelected(IMenuItem item)
        {
            if (Element == null) return false;
            int index = item.ItemId;
            if (index >= 0 && index < Element.Children.Count && Element.CurrentPage != Element.Children[index])
                Element.CurrentPage = Element.Children[index];
            return true;
        }

        void OnChildrenChanged(object sender, NotifyCollectionChangedEventArgs e) => SetupMenu();

        void SetupMenu()
        {
            var menu = _bottomNavigationView.Menu;
            menu.Clear();
            // Each tab gets only its page's title here, while the real renderer also sets a tab
            // icon from the page's icon source.
            for (int i = 0; i < Element.Children.Count; i++) menu.Add(0, i, 0, Element.Children[i].Title);
            UpdateSelectedItem();
        }

        void UpdateSelectedItem()
        {
            int index = Element == null ? -1 : Element.Children.IndexOf(Element.CurrentPage);
            if (index >= 0 && _bottomNavigationView.SelectedItemId != index) _bottomNavigationView.SelectedItemId = index;
        }
    }
}
