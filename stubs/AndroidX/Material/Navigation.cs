// Stand-in for Google.Android.Material.Navigation and .BottomNavigation (Xamarin.Google.Android.Material).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Stubs.Os;

namespace Google.Android.Material.Navigation
{
    // The bar keeps its menu, shows one item view per item (icon and label) in its menu view (child 0)
    // and selects an item as the real view does: the listener decides whether the item gets checked.
    public abstract class NavigationBarView : FrameLayout
    {
        readonly NavigationMenu menu;
        readonly FrameLayout menuView;
        IOnItemSelectedListener listener;
        int labelMode = -1; // LABEL_VISIBILITY_AUTO
        int selectedId;

        protected NavigationBarView(Context context) : base(context)
        {
            menu = new NavigationMenu(this);
            menuView = new FrameLayout(context);
            AddView(menuView);
        }

        public abstract int MaxItemCount { get; }
        public virtual IMenu Menu => menu;
        public virtual int LabelVisibilityMode
        {
            get => labelMode;
            // Writes the new mode to logcat, which the Material view does not do.
            set { labelMode = value; Logcat.Write(GetType().Name, "label visibility mode " + value); Refresh(); }
        }
        public virtual int SelectedItemId
        {
            get => selectedId;
            set { var item = menu.FindItem(value); if (item != null) Select(item); }
        }
        public virtual void SetOnItemSelectedListener(IOnItemSelectedListener listener) => this.listener = listener;

        internal abstract NavigationBarItemView NewItemView(Context context);

        void Select(IMenuItem item)
        {
            bool take = listener == null || listener.OnNavigationItemSelected(item);
            // The stub logs each selection and refusal to logcat; the Material view does not log
            // these.
            Logcat.Write(GetType().Name, "item " + item.ItemId + " '" + item.Title + "' " + (take ? "selected" : "refused by the listener"));
            if (take) item.SetChecked(true);
        }

        void Checked(Item item) { selectedId = item.ItemId; Refresh(); }

        void Rebuild()
        {
            menuView.RemoveAllViews();
            if (menu.Count > 0 && menu.FindItem(selectedId) == null) selectedId = menu.Items[0].ItemId;
            foreach (var item in menu.Items)
            {
                var v = NewItemView(Context);
                v.Bind(item, item.Icon, () => Select(item));
                menuView.AddView(v);
            }
            Refresh();
        }

        void Refresh()
        {
            bool shifting = labelMode == -1 ? menu.Count > 3 : labelMode == 0;
            for (int i = 0; i < menuView.ChildCount; i++)
                if (menuView.GetChildAt(i) is NavigationBarItemView v)
                {
                    bool on = v.Item.ItemId == selectedId;
                    v.Update(on, labelMode == 1 || (labelMode != 2 && (!shifting || on)));
                }
        }

        public interface IOnItemSelectedListener : IJavaObject
        {
            bool OnNavigationItemSelected(IMenuItem item);
        }

        sealed class Item : Java.Lang.Object, IMenuItem
        {
            readonly NavigationMenu menu;
            public Item(NavigationMenu menu, int groupId, int itemId, int order, string title) { this.menu = menu; GroupId = groupId; ItemId = itemId; Order = order; Title = title; }
            public int ItemId { get; }
            public int GroupId { get; }
            public int Order { get; }
            public string Title { get; private set; }
            public int Icon { get; private set; }
            public bool IsChecked => menu.Owner.selectedId == ItemId && menu.Items.Contains(this);
            public IMenuItem SetTitle(string title) { Title = title; menu.Owner.Rebuild(); return this; }
            public IMenuItem SetIcon(int iconRes) { Icon = iconRes; menu.Owner.Rebuild(); return this; }
            public IMenuItem SetChecked(bool @checked) { if (@checked && menu.Items.Contains(this)) menu.Owner.Checked(this); return this; }
            public override string ToString() => Title;
        }

        sealed class NavigationMenu : Java.Lang.Object, IMenu
        {
            public readonly NavigationBarView Owner;
            public readonly List<Item> Items = new List<Item>();
            public NavigationMenu(NavigationBarView owner) { Owner = owner; }
            public int Count => Items.Count;
            public IMenuItem Add(string title) => Add(0, 0, 0, title);
            public IMenuItem Add(int groupId, int itemId, int order, string title)
            {
                if (Items.Count + 1 > Owner.MaxItemCount)
                    throw new Java.Lang.IllegalArgumentException("Maximum number of items supported by " + Owner.GetType().Name + " is: " + Owner.MaxItemCount
                        + ". Limit can be checked with " + Owner.GetType().Name + "#getMaxItemCount()");
                var item = new Item(this, groupId, itemId, order, title);
                int at = Items.FindIndex(i => i.Order > order);
                Items.Insert(at < 0 ? Items.Count : at, item);
                Owner.Rebuild();
                return item;
            }
            public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
            public IMenuItem GetItem(int index) => Items[index];
            public int Size() => Items.Count;
            public void Clear() { Items.Clear(); Owner.Rebuild(); }
        }
    }

    // One entry of the bar: an icon and a label; a click selects its item.
    public abstract class NavigationBarItemView : FrameLayout
    {
        readonly ImageView icon;
        readonly TextView label;
        Action click;

        protected NavigationBarItemView(Context context) : base(context)
        {
            icon = new ImageView(context);
            label = new TextView(context);
            AddView(icon);
            AddView(label);
            Clickable = true;
            Click += (s, e) => click?.Invoke();
        }

        internal IMenuItem Item { get; private set; }
        internal void Bind(IMenuItem item, int iconRes, Action onClick)
        {
            Item = item; click = onClick;
            label.Text = item.Title ?? "";
            icon.SetImageResource(iconRes);
        }
        internal void Update(bool selected, bool showLabel)
        {
            // Only Selected and the label's visibility change here, unlike the Material item view,
            // which also restyles its icon and label for the checked state.
            Selected = selected;
            label.Visibility = showLabel ? ViewStates.Visible : ViewStates.Gone;
        }
        public bool Selected { get; private set; }
    }
}

namespace Google.Android.Material.BottomNavigation
{
    public class BottomNavigationView : global::Google.Android.Material.Navigation.NavigationBarView
    {
        public BottomNavigationView(Context context) : base(context) { }
        public override int MaxItemCount => 5;
        internal override global::Google.Android.Material.Navigation.NavigationBarItemView NewItemView(Context context) => new BottomNavigationItemView(context);
    }

    public class BottomNavigationItemView : global::Google.Android.Material.Navigation.NavigationBarItemView
    {
        public BottomNavigationItemView(Context context) : base(context) { }
    }
}
