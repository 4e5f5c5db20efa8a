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
        static readonly Dictionary<int, (string kind, string name)> ids = new Dictionary<int, (string, string)>();
        static readonly Dictionary<string, int> names = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public static string ResourceDirectory { get; private set; }
        public static Type ResourceClass { get; private set; }

        static void LoadResources(Type resourceClass, string resDir)
        {
            ResourceClass = resourceClass; ResourceDirectory = resDir;
            lock (ids)
            {
                ids.Clear(); names.Clear(); strings.Clear();
                foreach (var nested in resourceClass?.GetNestedTypes() ?? Type.EmptyTypes)
                {
                    var kind = Kind(nested.Name);
                    foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                    {
                        var id = (int)f.GetValue(null);
                        if (kind != "styleable" && !ids.ContainsKey(id)) ids[id] = (kind, f.Name);
                        names[kind + "/" + f.Name] = id;
                    }
                }
                if (resDir != null && Directory.Exists(resDir))
                {
                    foreach (var file in Directory.GetDirectories(resDir).Where(d => Path.GetFileName(d).Equals("values", StringComparison.OrdinalIgnoreCase)).SelectMany(d => Directory.GetFiles(d, "*.xml")))
                        foreach (var e in XDocument.Load(file).Root.Elements("string"))
                            strings[(string)e.Attribute("name")] = Unescape(e.Value);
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

        public static string ResourceName(int id, bool withKind = false)
        {
            lock (ids) return ids.TryGetValue(id, out var r) ? (withKind ? r.kind + "/" + r.name : r.name) : "0x" + id.ToString("x8");
        }

        public static int ResourceId(string kind, string name) { lock (ids) return names.TryGetValue(kind + "/" + name, out var id) ? id : 0; }

        internal static string GetString(int id)
        {
            lock (ids) return ids.TryGetValue(id, out var r) && r.kind == "string" && strings.TryGetValue(r.name, out var v) ? v : null;
        }

        internal static string ResolveString(string value)
        {
            if (value == null || !value.StartsWith("@string/")) return value;
            lock (ids) return strings.TryGetValue(value.Substring(8), out var v) ? v : value;
        }

        public static string ResourceFile(int id)
        {
            (string kind, string name) r;
            lock (ids) if (!ids.TryGetValue(id, out r)) return null;
            var dir = ResourceDirectory;
            if (dir == null || !Directory.Exists(dir)) return null;
            return Directory.GetDirectories(dir)
                .Where(d => { var n = Path.GetFileName(d).ToLowerInvariant(); return n == r.kind || n.StartsWith(r.kind + "-"); })
                .OrderBy(d => d.Length)
                .SelectMany(d => Directory.GetFiles(d))
                .FirstOrDefault(f => string.Equals(Path.GetFileName(f).Split('.')[0], r.name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Theme name an activity or context was given (attribute Theme or SetTheme).</summary>
        public static string ThemeName(Android.Content.Context c) => c?.themeName;
    }
}
