// The phone the app runs on: boots it as Android does from the manifest's attributes, then turns
// each host event (a line of input) into what Android would deliver, and prints what the screen,
// the notification shade and the log show.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Stubs.Os;

namespace Stubs.Device
{
    public sealed partial class Phone : IDisposable
    {
        readonly TextWriter output;
        readonly MediaServer server;

        Phone(TextWriter output, MediaServer server)
        {
            this.output = output;
            this.server = server;
        }

        public static Phone Boot(string[] args, TextWriter output)
        {
            int sdk = 33, port = 0;
            bool tablet = false;
            string open = null, pushTap = null;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--sdk": sdk = int.Parse(args[++i]); break;
                    case "--tablet": tablet = true; break;
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--open": open = args[++i]; break;
                    case "--push-tap": pushTap = args[++i]; break;
                    case "--limit-ad-tracking": Stubs.Ads.AdIdSettings.LimitAdTracking = true; break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            }
            var home = AppContext.BaseDirectory;
            var phone = new Phone(output, new MediaServer(Path.Combine(home, "site"), port));
            var config = Path.Combine(Path.GetTempPath(), $"remote-config-{phone.server.Port}.json");
            File.WriteAllText(config, File.ReadAllText(Path.Combine(home, "remote-config.json")).Replace("{site}", phone.server.BaseUrl));
            Stubs.Remote.ConfigServer.Path = config;
            Stubs.Ads.AdIdSettings.Id = "6f1c2e9a-4b7d-4e21-9a53-0c8d2f7b1e64";

            // The Java side of the player SDK is loaded as its .aar would be, before the runtime starts.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Stubs.Sdk.SeldaNix).TypeHandle);
            Stubs.Jvm.Vm.Start();
            AndroidSystem.Configure(typeof(News.Droid.MainActivity).Assembly, typeof(News.Droid.Resource), Path.Combine(home, "Resources"), sdk, tablet);
            AndroidSystem.StartApplication();
            Intent launch;
            if (open != null)
                launch = new Intent(Intent.ActionView, Android.Net.Uri.Parse(open));
            else if (pushTap != null)
                launch = Stubs.Push.TapIntent(ParsePairs(pushTap.Split(' ')));
            else
                launch = new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher);
            AndroidSystem.StartActivity(launch);
            phone.Settle();
            phone.PrintLog();
            phone.Screen();
            return phone;
        }

        /// <summary>Runs one command; false when the phone is switched off.</summary>
        public bool Run(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                return true;
            output.WriteLine("> " + line);
            var space = line.IndexOf(' ');
            var verb = space < 0 ? line : line.Substring(0, space);
            var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            try
            {
                switch (verb)
                {
                    case "quit": return false;
                    case "screen": Settle(); PrintLog(); Screen(); return true;
                    case "tap": Tap(rest); break;
                    case "tab": Tab(int.Parse(rest)); break;
                    case "key": AndroidSystem.SendKey(Enum.Parse<Android.Views.Keycode>(rest, true)); break;
                    case "open": AndroidSystem.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(rest))); break;
                    case "push": Stubs.Push.Receive(ParsePairs(Split(rest))); break;
                    case "push-tap": AndroidSystem.StartActivity(Stubs.Push.TapIntent(ParsePairs(Split(rest)))); break;
                    case "push-dismiss": Stubs.Push.Dismiss(ParsePairs(Split(rest))); break;
                    case "say": Say(rest); break;
                    case "notification": Notification(rest); break;
                    case "media": Media(rest); break;
                    case "focus": Focus(rest); break;
                    case "rotate": AndroidSystem.Rotate(); break;
                    case "network": AndroidSystem.Network(rest == "on"); break;
                    case "js": Js(rest); break;
                    case "fullscreen": Fullscreen(rest == "on"); break;
                    case "call": Call(rest); break;
                    case "wait": Thread.Sleep(TimeSpan.FromSeconds(double.Parse(rest, System.Globalization.CultureInfo.InvariantCulture))); break;
                    default: output.WriteLine("unknown command: " + verb); return true;
                }
            }
            catch (Exception e)
            {
                output.WriteLine("error: " + (e is TargetInvocationException t ? t.InnerException : e).Message);
            }
            Settle();
            PrintLog();
            return true;
        }

        /// <summary>Lets the main thread and the work it started run until nothing is left due.</summary>
        void Settle()
        {
            for (int i = 0; i < 3; i++)
            {
                MainThread.WaitIdle();
                Thread.Sleep(60);
            }
            MainThread.WaitIdle();
        }

        void PrintLog()
        {
            foreach (var l in Logcat.TakeNew())
                output.WriteLine("log: " + l);
        }

        static List<string> Split(string text)
        {
            // k=v pairs separated by spaces; a value may be quoted to hold spaces.
            var parts = new List<string>();
            var current = new System.Text.StringBuilder();
            bool quoted = false;
            foreach (var c in text)
            {
                if (c == '"') { quoted = !quoted; continue; }
                if (c == ' ' && !quoted) { if (current.Length > 0) parts.Add(current.ToString()); current.Clear(); continue; }
                current.Append(c);
            }
            if (current.Length > 0) parts.Add(current.ToString());
            return parts;
        }

        static Dictionary<string, string> ParsePairs(IEnumerable<string> parts)
        {
            var data = new Dictionary<string, string>();
            foreach (var p in parts)
            {
                var eq = p.IndexOf('=');
                if (eq > 0) data[p.Substring(0, eq)] = p.Substring(eq + 1);
            }
            return data;
        }

        public void Dispose() => server.Dispose();
    }
}
