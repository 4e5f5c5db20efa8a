// What the phone's screen shows: the activity's settings, the Forms page on top, its native
// additions (views with app ids), the notification shade.
using System;
using System.Collections;
using System.Linq;
using Android.Views;
using Stubs.Os;
using Xamarin.Forms;

namespace Stubs.Device
{
    public sealed partial class Phone
    {
        void Screen()
        {
            var activity = AndroidSystem.CurrentActivity;
            if (activity != null)
            {
                output.WriteLine($"activity: {activity.GetType().Name} theme={AndroidSystem.ThemeName(activity)} orientation={activity.RequestedOrientation} statusbar={activity.Window.StatusBarColor} ui-flags={(int)activity.Window.DecorView.SystemUiVisibility}");
            }
            var metrics = AndroidSystem.Application.Resources.DisplayMetrics;
            output.WriteLine($"display: {metrics.WidthPixels}x{metrics.HeightPixels} sdk={AndroidSystem.Sdk} {(AndroidSystem.IsTablet ? "tablet" : "phone")} held {(AndroidSystem.DeviceLandscape ? "landscape" : "portrait")}");
            MainThread.Run(() =>
            {
                var page = Stubs.Forms.Screen.Current;
                if (page != null)
                    Print(page, "");
                if (Stubs.Forms.Screen.Application?.MainPage is Page main && Stubs.Forms.Screen.GetRenderer(main) is ViewGroup native)
                    PrintNative(native, "");
            });
            foreach (var n in AndroidSystem.Notifications)
            {
                var extras = n.Value.Extras;
                var actions = n.Value.Actions == null ? "" : string.Join(", ", n.Value.Actions.Select(a => a.Title));
                output.WriteLine($"notification {n.Key}: {extras?.GetString("android.title")} | {extras?.GetString("android.text")} [{actions}]");
            }
        }

        void Print(Element e, string indent)
        {
            if (e is VisualElement v && !v.IsVisible)
                return;
            var renderer = Stubs.Forms.Screen.GetRenderer(e);
            var tag = renderer == null ? "" : $" <{renderer.GetType().Name}>";
            var id = string.IsNullOrEmpty(e.AutomationId) ? "" : $" #{e.AutomationId}";
            var native = (renderer as Xamarin.Forms.Platform.Android.IVisualElementRenderer)?.View;
            string line = null;
            switch (e)
            {
                case TabbedPage t:
                    var bar = Find<Google.Android.Material.BottomNavigation.BottomNavigationView>(native);
                    output.WriteLine($"{indent}{t.GetType().Name}{tag} tabs: " + string.Join(" | ", t.Children.Select(c => c == t.CurrentPage ? $"*{c.Title}*" : c.Title))
                        + (bar == null ? "" : $" (label mode {bar.LabelVisibilityMode})"));
                    if (t.CurrentPage != null) Print(t.CurrentPage, indent + "  ");
                    return;
                case NavigationPage n:
                    if (n.CurrentPage != null) Print(n.CurrentPage, indent);
                    return;
                case Page p: line = $"page {p.GetType().Name} \"{p.Title}\""; break;
                case Label l: line = $"label: {l.Text}"; break;
                case Button b: line = $"[{b.Text}]{(b.IsEnabled ? "" : " (disabled)")}"; break;
                case ImageButton ib: line = $"[image button] background={native?.Background}"; break;
                case SearchBar s: line = $"search: <{s.Text}>"; break;
                case Entry en: line = $"entry: <{en.Text}>"; break;
                case ActivityIndicator a: if (!a.IsRunning) return; line = "(loading...)"; break;
                case Slider sl: line = $"slider: {sl.Value:0.##}/{sl.Maximum:0.##}"; break;
                case Xamarin.Forms.ProgressBar pb: line = $"progress: {pb.Progress:0.##} filter={Find<Android.Widget.ProgressBar>(native)?.ProgressDrawable?.ColorFilter}"; break;
                case ScrollView when native is ViewGroup g && g.ChildCount > 0: line = $"{e.GetType().Name} content enabled={g.GetChildAt(0).Enabled}"; break;
                case Xamarin.Forms.WebView w:
                    line = $"web: {Describe(w.Source)} height={w.HeightRequest}";
                    if (Find<Android.Webkit.WebView>(native) is Android.Webkit.WebView aw)
                        line += $" {{{aw.Settings}}} client={aw.WebViewClient?.GetType().Name} chrome={aw.WebChromeClient?.GetType().Name} bridges={string.Join(",", WebViews.Bridges(aw))}";
                    break;
                case Xamarin.Forms.View when Find<Android.Webkit.WebView>(native) is Android.Webkit.WebView pw:
                    line = $"{e.GetType().Name} page \"{pw.Title}\"";
                    break;
                case Xamarin.Forms.ListView lv:
                    output.WriteLine($"{indent}list{id}{tag}:");
                    foreach (var item in lv.ItemsSource ?? new object[0])
                        output.WriteLine($"{indent}  - {item}");
                    return;
            }
            if (line != null)
                output.WriteLine($"{indent}{line}{id}{tag}");
            else if (renderer != null || id != "")
                output.WriteLine($"{indent}{e.GetType().Name}{id}{tag}");
            foreach (var child in ((IElementController)e).LogicalChildren)
                Print(child, line is null && renderer == null && id == "" ? indent : indent + "  ");
        }

        static string Describe(WebViewSource source) => source switch
        {
            UrlWebViewSource u => u.Url,
            HtmlWebViewSource h => $"html ({h.Html?.Length ?? 0} chars)",
            _ => "(none)",
        };

        /// <summary>Prints the native views the app added by id (the mini player, for one).</summary>
        void PrintNative(Android.Views.View view, string indent)
        {
            var name = view.Id > 0 ? AndroidSystem.ResourceName(view.Id) : null;
            if (view.Visibility != ViewStates.Visible)
                return;
            if (name != null)
            {
                var text = view is Android.Widget.TextView tv ? ": " + tv.Text : "";
                var size = view.LayoutParameters is ViewGroup.LayoutParams p ? $" {p.Width}x{p.Height}" : "";
                output.WriteLine($"{indent}native {name}{size}{text}");
            }
            if (view is ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                    PrintNative(group.GetChildAt(i), name != null ? indent + "  " : indent);
        }
    }
}
