// The host events the phone turns into what Android delivers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Media;
using Android.Views;
using Stubs.Os;
using Xamarin.Forms;

namespace Stubs.Device
{
    public sealed partial class Phone
    {
        /// <summary>Taps a link (URL) in the page's web view, or a Forms button, image button, list row or gesture target, else a native view.</summary>
        void Tap(string target)
        {
            bool done = false;
            MainThread.Run(() =>
            {
                var page = Stubs.Forms.Screen.Current;
                done = page != null && (target.Contains("://") ? TapLink(page, target) : TapForms(page, target));
                if (!done && Stubs.Forms.Screen.Application?.MainPage is Page main && Stubs.Forms.Screen.GetRenderer(main) is ViewGroup native)
                    done = TapNative(native, target);
            });
            if (!done)
                output.WriteLine("nothing to tap: " + target);
        }

        static bool TapForms(Element e, string target)
        {
            if (e is VisualElement v && (!v.IsVisible || !v.IsEnabled))
                return false;
            bool named = e.AutomationId == target;
            switch (e)
            {
                // A finger on a Forms button or image button on Android also raises Pressed and
                // Released; here only Clicked is sent, so handlers of those two events do not run.
                case Button b when named || b.Text == target:
                    ((IButtonController)b).SendClicked();
                    return true;
                case ImageButton ib when named:
                    ((IButtonController)ib).SendClicked();
                    return true;
                case Xamarin.Forms.ListView lv:
                    var items = (lv.ItemsSource ?? new object[0]).Cast<object>().ToList();
                    var index = items.FindIndex(i => i?.ToString() == target);
                    if (index >= 0)
                    {
                        lv.NotifyRowTapped(index, null);
                        return true;
                    }
                    break;
                case TabbedPage t:
                    return t.CurrentPage != null && TapForms(t.CurrentPage, target);
                case NavigationPage n:
                    return n.CurrentPage != null && TapForms(n.CurrentPage, target);
            }
            if (e is Xamarin.Forms.View view && (named || (e is Label l && l.Text == target)))
            {
                // Only the first TapGestureRecognizer gets the tap, and its NumberOfTapsRequired
                // is not checked. Forms on Android instead fires every tap recognizer whose
                // required count matches the number of taps.
                var tap = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null)
                {
                    tap.SendTapped(view);
                    return true;
                }
            }
            foreach (var child in ((IElementController)e).LogicalChildren)
                if (TapForms(child, target))
                    return true;
            return false;
        }

        /// <summary>A link in the web view on screen: its client decides where the link goes.</summary>
        static bool TapLink(Element e, string url)
        {
            if (e is VisualElement v && !v.IsVisible)
                return false;
            if (e is TabbedPage t)
                return t.CurrentPage != null && TapLink(t.CurrentPage, url);
            if (e is Xamarin.Forms.WebView && Find<Android.Webkit.WebView>((Stubs.Forms.Screen.GetRenderer(e) as Xamarin.Forms.Platform.Android.IVisualElementRenderer)?.View) is Android.Webkit.WebView web)
            {
                WebViews.Click(web, url);
                return true;
            }
            return ((IElementController)e).LogicalChildren.Any(c => TapLink(c, url));
        }

        static bool TapNative(Android.Views.View view, string target)
        {
            if (view.Visibility != ViewStates.Visible)
                return false;
            // A touch on a view without a click listener falls through to the nearest clickable parent.
            if (view.Id > 0 && AndroidSystem.ResourceName(view.Id) == target || view is Android.Widget.TextView tv && tv.Text == target && view.Id > 0)
            {
                for (var v = view; v != null; v = v.Parent as Android.Views.View)
                    if (v.PerformClick()) return true;
                return false;
            }
            if (view is ViewGroup group)
                for (int i = group.ChildCount - 1; i >= 0; i--)
                    if (TapNative(group.GetChildAt(i), target))
                        return true;
            return false;
        }

        /// <summary>Selects tab N through the bottom navigation bar, as a finger on it would.</summary>
        void Tab(int index)
        {
            MainThread.Run(() =>
            {
                var main = Stubs.Forms.Screen.Application?.MainPage;
                var bar = Find<Google.Android.Material.BottomNavigation.BottomNavigationView>(Stubs.Forms.Screen.GetRenderer(main) as Android.Views.View);
                if (bar == null)
                    throw new InvalidOperationException("no bottom navigation on screen");
                bar.SelectedItemId = bar.Menu.GetItem(index).ItemId;
            });
        }

        static T Find<T>(Android.Views.View view) where T : Android.Views.View
        {
            if (view is T found) return found;
            if (view is ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                    if (Find<T>(group.GetChildAt(i)) is T t) return t;
            return null;
        }

        /// <summary>The speech recognizer answers the pending request: text, or nothing (cancelled).</summary>
        void Say(string text)
        {
            var pending = AndroidSystem.PendingActivityRequest;
            if (pending == null)
            {
                output.WriteLine("no pending request");
                return;
            }
            if (text.Length == 0)
            {
                AndroidSystem.DeliverActivityResult(pending.Value.RequestCode, Result.Canceled, null);
                return;
            }
            var data = new Intent();
            data.PutStringArrayListExtra(Android.Speech.RecognizerIntent.ExtraResults, new List<string> { text });
            AndroidSystem.DeliverActivityResult(pending.Value.RequestCode, Result.Ok, data);
        }

        /// <summary>Presses a button on a posted notification.</summary>
        void Notification(string action)
        {
            var match = AndroidSystem.Notifications.Values
                .SelectMany(n => n.Actions ?? new List<Android.App.Notification.Action>())
                .FirstOrDefault(a => string.Equals(a.Title, action, StringComparison.OrdinalIgnoreCase));
            if (match == null)
                output.WriteLine("no notification action: " + action);
            else
                match.ActionIntent.Send();
        }

        /// <summary>A media-button press: to the active session, else broadcast as Android does.</summary>
        void Media(string key)
        {
            var code = key switch
            {
                "headset" => Keycode.Headsethook,
                "play" => Keycode.MediaPlay,
                "pause" => Keycode.MediaPause,
                "stop" => Keycode.MediaStop,
                "next" => Keycode.MediaNext,
                "previous" => Keycode.MediaPrevious,
                _ => throw new ArgumentException("media key: headset, play, pause, stop, next or previous"),
            };
            AndroidSystem.MediaButton(code);
        }

        void Focus(string change)
        {
            AndroidSystem.AudioFocus(change switch
            {
                "gain" => AudioFocus.Gain,
                "loss" => AudioFocus.Loss,
                "transient" => AudioFocus.LossTransient,
                "duck" => AudioFocus.LossTransientCanDuck,
                _ => throw new ArgumentException("focus: gain, loss, transient or duck"),
            });
        }

        /// <summary>The page script on screen calls OBJECT.METHOD(ARG) on a bridge object.</summary>
        void Js(string text)
        {
            var space = text.IndexOf(' ');
            var call = space < 0 ? text : text.Substring(0, space);
            var arg = space < 0 ? null : text.Substring(space + 1);
            var dot = call.IndexOf('.');
            var web = WebViews.All.LastOrDefault(w => WebViews.HasBridge(w, call.Substring(0, dot)));
            if (web == null)
                output.WriteLine("no web view with " + call.Substring(0, dot));
            else
                WebViews.CallBridge(web, call.Substring(0, dot), call.Substring(dot + 1), arg);
        }

        /// <summary>The video in the page on screen asks for fullscreen (on) or leaves it (off).</summary>
        void Fullscreen(bool on)
        {
            var web = WebViews.All.LastOrDefault(w => w.WebChromeClient != null);
            if (web == null)
            {
                output.WriteLine("no web view on screen");
                return;
            }
            MainThread.Run(() =>
            {
                // The custom-view callback passed here is null, unlike Android's WebView, which
                // gives OnShowCustomView a real WebChromeClient.CustomViewCallback. A client that
                // keeps or calls that callback gets null.
                if (on)
                    web.WebChromeClient.OnShowCustomView(new Android.Widget.FrameLayout(web.Context), null);
                else
                    web.WebChromeClient.OnHideCustomView();
            });
        }

        /// <summary>Shared code calls a DependencyService interface; prints the result.</summary>
        void Call(string text)
        {
            var parts = Split(text);
            var dot = parts[0].LastIndexOf('.');
            var typeName = parts[0].Substring(0, dot);
            var methodName = parts[0].Substring(dot + 1);
            var type = typeof(News.App).Assembly.GetTypes().First(t => t.IsInterface && t.Name == typeName);
            var method = type.GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == parts.Count - 1);
            object result = null;
            MainThread.Run(() =>
            {
                var service = typeof(DependencyService).GetMethods().First(m => m.Name == "Get" && m.GetParameters().Length == 1)
                    .MakeGenericMethod(type).Invoke(null, new object[] { DependencyFetchTarget.GlobalInstance });
                var target = method.IsGenericMethodDefinition ? method.MakeGenericMethod(typeof(object)) : method;
                result = target.Invoke(service, Arguments(target, parts.Skip(1).ToList()));
            });
            if (result is Task task)
            {
                task.Wait(TimeSpan.FromSeconds(30));
                var value = task.GetType().IsGenericType ? task.GetType().GetProperty("Result").GetValue(task) : null;
                output.WriteLine("result: " + Show(value));
            }
            else if (method.ReturnType != typeof(void))
                output.WriteLine("result: " + Show(result));
        }

        /// <summary>Each token is one argument, typed by its parameter.</summary>
        static object[] Arguments(MethodInfo method, List<string> tokens)
        {
            var ps = method.GetParameters();
            var args = new object[ps.Length];
            int t = 0;
            for (int i = 0; i < ps.Length; i++)
            {
                var type = ps[i].ParameterType;
                if (type == typeof(IDictionary<string, string>))
                {
                    // One token a dictionary: k=v pairs joined by commas.
                    args[i] = tokens[t++].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(kv => kv.Split('=', 2))
                        .ToDictionary(kv => kv[0], kv => kv.Length > 1 ? kv[1] : "");
                }
                else
                {
                    args[i] = Convert.ChangeType(tokens[t++], type, CultureInfo.InvariantCulture);
                }
            }
            return args;
        }

        static string Show(object value) => value switch
        {
            null => "null",
            string s => s,
            IEnumerable e => string.Join(", ", e.Cast<object>()),
            _ when value.GetType().Namespace?.StartsWith("News") == true => Newtonsoft.Json.JsonConvert.SerializeObject(value),
            _ => Convert.ToString(value, CultureInfo.InvariantCulture),
        };
    }
}
