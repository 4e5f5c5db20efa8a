// Stand-in for Firebase.RemoteConfig (Xamarin.Firebase.Config): defaults from the app's XML resource, fetches from
// the Device's remote-config server stand-in (a JSON file), values read as the real getters do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;
using Stubs.Os;

namespace Firebase.RemoteConfig
{
    public class FirebaseRemoteConfig : Java.Lang.Object
    {
        static FirebaseRemoteConfig instance;
        static readonly object gate = new object();
        static readonly Regex True = new Regex("^(1|true|t|yes|y|on)$", RegexOptions.IgnoreCase);
        static readonly Regex False = new Regex("^(0|false|f|no|n|off|)$", RegexOptions.IgnoreCase);

        readonly object app = AndroidSystem.Application;
        Dictionary<string, string> defaults = new Dictionary<string, string>();
        Dictionary<string, string> active = new Dictionary<string, string>();
        Dictionary<string, string> fetched;
        DateTime fetchedAt, activatedFetch;
        FirebaseRemoteConfigSettings settings = new FirebaseRemoteConfigSettings.Builder().Build();

        FirebaseRemoteConfig() { }

        // One instance per app process (a new Application started by the Device is a new process).
        public static FirebaseRemoteConfig Instance
        {
            get { lock (gate) return instance != null && instance.app == AndroidSystem.Application ? instance : instance = new FirebaseRemoteConfig(); }
        }

        public virtual Task SetConfigSettingsAsync(FirebaseRemoteConfigSettings settings)
        {
            lock (gate) this.settings = settings;
            Logcat.Write("FirebaseRemoteConfig", "settings: minimum fetch interval " + settings.MinimumFetchIntervalInSeconds + " s");
            return Task.CompletedTask;
        }

        // Reads <defaultsMap><entry><key/><value/></entry>... from the app's res/xml file with that id.
        public virtual Task SetDefaultsAsync(int resourceId)
        {
            var file = AndroidSystem.ResourceFile(resourceId);
            var map = new Dictionary<string, string>();
            if (file == null)
                Logcat.Write("FirebaseRemoteConfig", "defaults: no XML resource #0x" + resourceId.ToString("x"));
            else
                foreach (var e in XDocument.Load(file).Root.Elements("entry"))
                {
                    var key = (string)e.Element("key");
                    if (key != null) map[key] = (string)e.Element("value") ?? "";
                }
            lock (gate) defaults = map;
            Logcat.Write("FirebaseRemoteConfig", "defaults: " + map.Count + " value(s) from " + (file == null ? "nothing" : Path.GetFileName(file)));
            return Task.CompletedTask;
        }

        // A fetch younger than the interval is served from the cache; otherwise the server's values are fetched.
        public virtual Task FetchAsync(long minimumFetchIntervalInSeconds) => Task.Run(() =>
        {
            lock (gate)
                if (fetched != null && DateTime.UtcNow - fetchedAt < TimeSpan.FromSeconds(minimumFetchIntervalInSeconds))
                {
                    Logcat.Write("FirebaseRemoteConfig", "fetch: served from the cache (fetched " + (int)(DateTime.UtcNow - fetchedAt).TotalSeconds + " s ago, interval " + minimumFetchIntervalInSeconds + " s)");
                    return;
                }
            var values = Stubs.Remote.ConfigServer.Read();
            lock (gate) { fetched = values; fetchedAt = DateTime.UtcNow; }
            Logcat.Write("FirebaseRemoteConfig", "fetch: " + values.Count + " value(s) from the server");
        });

        // True when this call made the last fetched values active.
        public virtual Task<bool> Activate()
        {
            bool done;
            lock (gate)
            {
                done = fetched != null && fetchedAt != activatedFetch;
                if (done) { active = fetched; activatedFetch = fetchedAt; }
            }
            Logcat.Write("FirebaseRemoteConfig", done ? "activate: fetched values are active" : "activate: nothing new");
            return Task.FromResult(done);
        }

        string Active(string key) { lock (gate) return active.TryGetValue(key, out var v) ? v : null; }
        string Default(string key) { lock (gate) return defaults.TryGetValue(key, out var v) ? v : null; }

        public virtual string GetString(string key) => Active(key) ?? Default(key) ?? "";

        public virtual double GetDouble(string key) => ParseDouble(Active(key)) ?? ParseDouble(Default(key)) ?? 0d;

        public virtual bool GetBoolean(string key) => ParseBool(Active(key)) ?? ParseBool(Default(key)) ?? false;

        static double? ParseDouble(string s) => s != null && double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var d) ? d : (double?)null;
        static bool? ParseBool(string s) => s == null ? null : True.IsMatch(s) ? true : False.IsMatch(s) ? false : (bool?)null;
    }

    public class FirebaseRemoteConfigSettings : Java.Lang.Object
    {
        FirebaseRemoteConfigSettings(long interval) { MinimumFetchIntervalInSeconds = interval; }
        public long MinimumFetchIntervalInSeconds { get; }

        public class Builder : Java.Lang.Object
        {
            public Builder() { }
            /// <summary>
            /// Every settings object carries the 43200 s default here, because this Builder has no
            /// setters, unlike the real one with SetMinimumFetchIntervalInSeconds.
            /// </summary>
            public virtual FirebaseRemoteConfigSettings Build() => new FirebaseRemoteConfigSettings(43200);
        }
    }
}

namespace Stubs.Remote
{
    // The remote-config server stand-in: a JSON object file; each member is a parameter. Strings are taken as they
    // are, other values (numbers, booleans, objects, arrays) as their JSON text, as the console stores them.
    public static class ConfigServer
    {
        public static string Path { get; set; }

        internal static Dictionary<string, string> Read()
        {
            if (Path == null || !File.Exists(Path))
                throw new Java.Lang.Exception("FirebaseRemoteConfigClientException: The client had an error while calling the backend!");
            using var doc = JsonDocument.Parse(File.ReadAllText(Path));
            return doc.RootElement.EnumerateObject().Where(p => p.Value.ValueKind != JsonValueKind.Null)
                .ToDictionary(p => p.Name, p => p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText());
        }
    }
}
