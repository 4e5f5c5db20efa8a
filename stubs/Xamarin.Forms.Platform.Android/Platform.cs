// Stand-in for Xamarin.Forms' Android Platform (Xamarin.Forms.Platform.Android.dll): the navigation root that creates
// renderers for what is on screen, plus the Device's view of it (Stubs.Forms.Screen).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Stubs.Os;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Stubs.Forms
{
    public static class Screen
    {
        static FormsPlatform platform;

        internal static FormsPlatform Platform
        {
            get => platform;
            set { platform?.Detach(); platform = value; }
        }

        public static FormsAppCompatActivity Activity => platform?.Activity;
        public static Application Application => platform?.Application;
        public static Page Current => platform?.CurrentPage;
        public static IReadOnlyList<Page> ModalStack => platform?.ModalStack ?? Array.Empty<Page>();
        public static object GetRenderer(Element element) => platform?.GetRenderer(element);
        public static IEnumerable<(Element, object)> Renderers => platform?.OnScreen ?? Enumerable.Empty<(Element, object)>();
        public static void Relayout() { var p = platform; if (p != null) MainThread.Run(p.Relayout); }
    }

    sealed class FormsPlatform : INavigation
    {
        readonly List<Page> modals = new List<Page>();
        readonly Dictionary<Element, object> renderers = new Dictionary<Element, object>();
        readonly HashSet<Element> watched = new HashSet<Element>();
        readonly FormsViewGroup root;
        List<(Element, object)> onScreen = new List<(Element, object)>();
        Page page;
        bool pending;

        public FormsPlatform(FormsAppCompatActivity activity, Application application)
        {
            Activity = activity;
            Application = application;
            root = new FormsViewGroup(activity);
            activity.SetContentView(root);
            application.NavigationProxy.Inner = this;
            application.DescendantAdded += OnTreeChanged;
            application.DescendantRemoved += OnTreeChanged;
            application.PropertyChanged += OnApplicationPropertyChanged;
            AndroidSystem.ConfigurationChanged += Relayout;
        }

        public FormsAppCompatActivity Activity { get; }
        public Application Application { get; }
        public Page CurrentPage { get { lock (modals) return modals.LastOrDefault() ?? page; } }
        public IReadOnlyList<Page> ModalStack { get { lock (modals) return modals.ToList(); } }
        public IReadOnlyList<(Element, object)> OnScreen { get { lock (renderers) return onScreen; } }
        Page[] Roots { get { lock (modals) return new[] { page }.Concat(modals).Where(p => p != null).ToArray(); } }

        public object GetRenderer(Element element) { lock (renderers) return element != null && renderers.TryGetValue(element, out var r) ? r : null; }

        public void Detach()
        {
            Application.DescendantAdded -= OnTreeChanged;
            Application.DescendantRemoved -= OnTreeChanged;
            Application.PropertyChanged -= OnApplicationPropertyChanged;
            AndroidSystem.ConfigurationChanged -= Relayout;
            List<object> all;
            lock (renderers) { all = renderers.Values.ToList(); renderers.Clear(); onScreen = new List<(Element, object)>(); }
            foreach (var r in all) (r as IDisposable)?.Dispose();
        }

        // The main page: a new one replaces the old and clears the modal stack, as the real platform does.
        public void SetPage(Page newPage)
        {
            var old = page;
            lock (modals) modals.Clear();
            page = newPage;
            if (old != null && old != newPage) ((IPageController)old).SendDisappearing();
            Scan();
        }

        public void Appear() { if (CurrentPage is IPageController p) p.SendAppearing(); }

        public bool SendBackButtonPressed() => Roots.LastOrDefault()?.SendBackButtonPressed() ?? false;

        // Pages are laid out at the display size in dp; rotation swaps it.
        public void Relayout()
        {
            var m = Activity.Resources.DisplayMetrics;
            double w = m.WidthPixels / m.Density, h = m.HeightPixels / m.Density;
            if (Device.Info != null) Device.Info.CurrentOrientation = w > h ? DeviceOrientation.Landscape : DeviceOrientation.Portrait;
            foreach (var p in Roots) p.Layout(new Rectangle(0, 0, w, h));
        }

        void OnApplicationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Application.MainPage) && Application.MainPage != page)
            {
                SetPage(Application.MainPage);
                if (Activity.Resumed) Appear();
            }
        }

        void OnTreeChanged(object sender, ElementEventArgs e) => Schedule();
        void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { if (e.PropertyName == "CurrentPage") Schedule(); }

        void Schedule()
        {
            lock (renderers) { if (pending) return; pending = true; }
            MainThread.Post(() => { lock (renderers) pending = false; Scan(); });
        }

        // Creates the renderer of every element on screen that has one registered; renderers of elements that left the
        // app's tree (popped pages) are disposed, those of elements still in it (other tabs) are kept. Elements on screen
        // are platform-enabled, as with the real platform, so that Forms lays them out.
        void Scan()
        {
            var seen = new List<(Element, object)>();
            var enabled = new List<VisualElement>();
            foreach (var p in Roots) Visit(p, seen, enabled);
            Relayout();
            foreach (var parent in enabled.Select(e => e.Parent).OfType<VisualElement>().Distinct().Where(v => !enabled.Contains(v) && v.Width > 0))
                if (parent is Page pg) pg.ForceLayout(); else (parent as Layout)?.ForceLayout();
            // Only the root pages' renderer views are put into the content view. Renderers made
            // for elements deeper in the tree are not added to any parent view here, unlike on the
            // real platform, where renderers attach their children's views.
            var views = Roots.Select(p => (GetRenderer(p) as IVisualElementRenderer)?.View).Where(v => v != null).ToList();
            for (int i = root.ChildCount - 1; i >= 0; i--) if (!views.Contains(root.GetChildAt(i))) root.RemoveViewAt(i);
            foreach (var v in views) if (v.Parent == null) root.AddView(v);
            List<(Element, object)> gone;
            lock (renderers)
            {
                onScreen = seen;
                gone = renderers.Where(kv => !InApp(kv.Key)).Select(kv => (kv.Key, kv.Value)).ToList();
                foreach (var (e, _) in gone) renderers.Remove(e);
            }
            foreach (var (_, r) in gone) (r as IDisposable)?.Dispose();
            foreach (var e in watched.Where(x => !InApp(x)).ToList()) { watched.Remove(e); e.PropertyChanged -= OnElementPropertyChanged; }
        }

        bool InApp(Element e)
        {
            while (e.Parent != null) e = e.Parent;
            return e == Application;
        }

        void Visit(Element element, List<(Element, object)> seen, List<VisualElement> enabled)
        {
            if (watched.Add(element)) element.PropertyChanged += OnElementPropertyChanged;
            if (element is VisualElement ve)
            {
                if (!ve.IsPlatformEnabled) { ((IVisualElementController)ve).IsPlatformEnabled = true; enabled.Add(ve); }
                if (Renderer(ve) is object r) seen.Add((element, r));
            }
            if (element is IPageContainer<Page> container)
            {
                if (container.CurrentPage != null) Visit(container.CurrentPage, seen, enabled);
                return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList()) Visit(child, seen, enabled);
        }

        object Renderer(VisualElement element)
        {
            lock (renderers) if (renderers.TryGetValue(element, out var existing)) return existing;
            var type = Registrar.Registered.GetHandlerType(element.GetType());
            // An element type with no exported renderer gets no renderer here. The real platform
            // falls back to a default renderer instead.
            if (type == null) return null;
            object renderer;
            try
            {
                renderer = Activator.CreateInstance(type, Activity);
                lock (renderers) renderers[element] = renderer;
                Logcat.Write("Xamarin.Forms", type.Name + " renders " + element.GetType().Name);
                (renderer as IVisualElementRenderer)?.SetElement(element);
            }
            catch (Exception e)
            {
                // A renderer that throws while being created or given its element is logged, and
                // it is kept if it was already stored. On the real platform the exception reaches
                // the caller.
                Logcat.Write("Xamarin.Forms", type.Name + " failed for " + element.GetType().Name + ": " + (e.InnerException ?? e));
                lock (renderers) renderers.TryGetValue(element, out renderer);
            }
            return renderer;
        }

        // INavigation as the real platform implements it: modal pages only; page stacks live in NavigationPage.
        public IReadOnlyList<Page> NavigationStack => new List<Page>();

        public Task PushModalAsync(Page modal) => PushModalAsync(modal, true);
        /// <summary>
        /// The animated flag is ignored and the returned task is already complete. The real
        /// platform can animate the push.
        /// </summary>
        public Task PushModalAsync(Page modal, bool animated)
        {
            var previous = CurrentPage;
            lock (modals) modals.Add(modal);
            ((IPageController)previous)?.SendDisappearing();
            Scan();
            if (CurrentPage == modal) ((IPageController)modal).SendAppearing();
            Logcat.Write("Xamarin.Forms", "modal pushed: " + modal.GetType().Name);
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);
        public Task<Page> PopModalAsync(bool animated)
        {
            Page modal;
            lock (modals)
            {
                if (modals.Count == 0) throw new InvalidOperationException("PopModal must not be called if no modals are on the modal stack.");
                modal = modals[modals.Count - 1];
                modals.RemoveAt(modals.Count - 1);
            }
            ((IPageController)modal).SendDisappearing();
            Schedule();
            ((IPageController)CurrentPage)?.SendAppearing();
            Logcat.Write("Xamarin.Forms", "modal popped: " + modal.GetType().Name);
            return Task.FromResult(modal);
        }

        static InvalidOperationException Global(string what) => new InvalidOperationException(what + " is not supported globally on Android, please use a NavigationPage.");
        public Task PushAsync(Page page) => PushAsync(page, true);
        public Task PushAsync(Page page, bool animated) => throw Global("PushAsync");
        public Task<Page> PopAsync() => PopAsync(true);
        public Task<Page> PopAsync(bool animated) => throw Global("PopAsync");
        public Task PopToRootAsync() => PopToRootAsync(true);
        public Task PopToRootAsync(bool animated) => throw Global("PopToRootAsync");
        public void InsertPageBefore(Page page, Page before) => throw Global("InsertPageBefore");
        public void RemovePage(Page page) => throw Global("RemovePage");
    }
}
