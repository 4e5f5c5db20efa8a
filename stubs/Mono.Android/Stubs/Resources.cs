// Stand-in for the Android resource system (no Mono.Android type): ids from the app's Resource class, files from its res folders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Stubs.Os
{
    public static partial class AndroidSystem
    {
        // An id can name several resources: the tracked Resource*.Designer.cs pieces keep old values that the
        // generated ones reuse. Lookups prefer the candidate that the res folders really hold.
        static readonly Dictionary<int, List<(string kind, string name)>> ids = new Dictionary<int, List<(string, string)>>();
        static readonly HashSet<string> present = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, int> names = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public static string ResourceDirectory { get; private set; }
        public static Type ResourceClass { get; private set; }

        static void LoadResources(Type resourceClass, string resDir)
        {
            ResourceClass = resourceClass; ResourceDirectory = resDir;
            lock (ids)
            {
                ids.Clear(); names.Clear(); strings.Clear(); present.Clear();
                foreach (var nested in resourceClass?.GetNestedTypes() ?? Type.EmptyTypes)
                {
                    var kind = Kind(nested.Name);
                    foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    {
                        var id = (int)f.GetValue(null);
                        if (kind == "styleable") continue;
                        if (!ids.TryGetValue(id, out var list)) ids[id] = list = new List<(string, string)>();
                        list.Add((kind, f.Name));
                        names[kind + "/" + f.Name] = id;
                    }
                }
                if (resDir != null && Directory.Exists(resDir))
                {
                    foreach (var dir in Directory.GetDirectories(resDir))
                    {
                        var kindDir = Path.GetFileName(dir).Split('-')[0].ToLowerInvariant();
                        foreach (var file in Directory.GetFiles(dir))
                        {
                            present.Add(kindDir + "/" + Path.GetFileName(file).Split('.')[0]);
                            if (!file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)) continue;
                            var text = File.ReadAllText(file);
                            foreach (var m in System.Text.RegularExpressions.Regex.Matches(text, "@\\+id/(\\w+)").Cast<System.Text.RegularExpressions.Match>()) present.Add("id/" + m.Groups[1].Value);
                            // Strings from every values folder, including qualified ones such as
                            // values-land, go into one table keyed by name, so the file read last
                            // wins. Android instead picks the folder whose qualifiers match the
                            // device configuration.
                            if (kindDir != "values") continue;
                            foreach (var e in XDocument.Parse(text).Root.Elements())
                            {
                                var n = ((string)e.Attribute("name") ?? "").Replace('.', '_');
                                present.Add(e.Name.LocalName + "/" + n);
                                if (e.Name.LocalName == "string") strings[n] = Unescape(e.Value);
                            }
                        }
                    }
                    var manifest = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(resDir).TrimEnd(Path.DirectorySeparatorChar)), "Properties", "AndroidManifest.xml");
                    var pkg = File.Exists(manifest) ? (string)XDocument.Load(manifest).Root.Attribute("package") : null;
                    if (!string.IsNullOrEmpty(pkg)) PackageName = pkg;
                }
                PackageName ??= App?.GetName().Name.ToLowerInvariant();
            }
        }

        static string Kind(string nested)
        {
            switch (nested)
            {
                case "Attribute": return "attr";
                case "Dimension": return "dimen";
                case "Boolean": return "bool";
                case "Animation": return "anim";
                default: return nested.ToLowerInvariant();
            }
        }

        static string Unescape(string s)
        {
            s = s.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
            return s.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\@", "@");
        }

        static IEnumerable<(string kind, string name)> Candidates(int id)
        {
            lock (ids) return ids.TryGetValue(id, out var l) ? l.OrderBy(r => present.Contains(r.kind + "/" + r.name) ? 0 : 1).ToList() : new List<(string, string)>();
        }

        /// <summary>
        /// An id with no known name gives hex text, so id 42 gives 0x0000002a. Android's
        /// getResourceName throws Resources.NotFoundException in that case.
        /// </summary>
        public static string ResourceName(int id, bool withKind = false)
        {
            foreach (var r in Candidates(id)) return withKind ? r.kind + "/" + r.name : r.name;
            return "0x" + id.ToString("x8");
        }

        public static int ResourceId(string kind, string name) { lock (ids) return names.TryGetValue(kind + "/" + name, out var id) ? id : 0; }

        internal static string GetString(int id)
        {
            foreach (var r in Candidates(id)) if (r.kind == "string" && strings.TryGetValue(r.name, out var v)) return v;
            return null;
        }

        internal static string ResolveString(string value)
        {
            if (value == null || !value.StartsWith("@string/")) return value;
            lock (ids) return strings.TryGetValue(value.Substring(8), out var v) ? v : value;
        }

        public static string ResourceFile(int id)
        {
            var dir = ResourceDirectory;
            if (dir == null || !Directory.Exists(dir)) return null;
            // Among the folders of the resource's kind, the one with the shortest name is searched
            // first, so the unqualified folder wins over qualified ones. Android chooses the
            // folder by device configuration instead.
            return Candidates(id).Select(r => Directory.GetDirectories(dir)
                .Where(d => Path.GetFileName(d).Split('-')[0].Equals(r.kind, StringComparison.OrdinalIgnoreCase))
                .OrderBy(d => d.Length)
                .SelectMany(d => Directory.GetFiles(d))
                .FirstOrDefault(f => string.Equals(Path.GetFileName(f).Split('.')[0], r.name, StringComparison.OrdinalIgnoreCase)))
                .FirstOrDefault(f => f != null);
        }

        /// <summary>Theme name an activity or context was given (attribute Theme or SetTheme).</summary>
        public static string ThemeName(Android.Content.Context c) => c?.themeName;
    }
}
