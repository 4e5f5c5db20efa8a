// Stand-in for the Java VM behind JNI: the object/handle table, the Java-side classes and call dispatch.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.Runtime;
using Java.Interop;
using JObject = Java.Lang.Object;

namespace Stubs.Jvm
{
    // Marks a C# class that plays a Java class of an outside SDK ("com/x/Y"); it must derive from JavaInstance,
    // be non-abstract, and derive in C# from the class playing its Java superclass when it inherits methods.
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class JavaClassAttribute : Attribute
    {
        public JavaClassAttribute(string name) { Name = name; }
        public string Name { get; }
        public string Super { get; set; }
        public string[] Interfaces { get; set; }
    }

    // A Java object of the VM. Java-side classes derive from it; ACWs and implementors are plain instances.
    public class JavaInstance
    {
        internal IntPtr handle;
        internal string className;
        Dictionary<string, object> fields;

        public IntPtr Handle => handle != IntPtr.Zero ? handle : Vm.Register(this);
        public string JniClassName => className ??= Vm.JavaClassNameOf(GetType());
        public JObject Peer => Vm.PeerOf(handle);

        Dictionary<string, object> Fields
        {
            get { if (fields == null) Interlocked.CompareExchange(ref fields, new Dictionary<string, object>(), null); return fields; }
        }
        public object GetField(string name) => TryGetField(name, out var v) ? v : null;
        public void SetField(string name, object value) { var f = Fields; lock (f) f[name] = value; }
        internal bool TryGetField(string name, out object value) { var f = Fields; lock (f) return f.TryGetValue(name, out value); }

        public object CallManaged(string name, string signature, params object[] args) => Vm.CallManagedOn(this, name, signature, args);
        public object CallVirtual(string name, string signature, params object[] args) => Vm.CallVirtual(this, name, signature, args);
        /// <summary>
        /// The hex part is the VM handle, which reading Handle assigns if missing, where Java's
        /// Object.toString prints the identity hash code.
        /// </summary>
        public override string ToString() => JniClassName.Replace('/', '.') + "@" + ((long)Handle).ToString("x");
    }

    public static unsafe class Vm
    {
        internal enum CallKind { Virtual, Nonvirtual, Abstract, Static }
        sealed class JClass { public readonly string Name; public JClass(string n) { Name = n; } }

        static readonly object gate = new object(), scanGate = new object();
        static long next = 0x10000;
        static readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();
        static readonly Dictionary<IntPtr, JObject> peers = new Dictionary<IntPtr, JObject>();
        static readonly Dictionary<string, IntPtr> classes = new Dictionary<string, IntPtr>();
        static readonly Dictionary<string, IntPtr> methodIds = new Dictionary<string, IntPtr>();
        static readonly Dictionary<IntPtr, string> methodNames = new Dictionary<IntPtr, string>();
        static readonly Dictionary<string, object> statics = new Dictionary<string, object>();
        static readonly Dictionary<string, Type> javaClasses = new Dictionary<string, Type>();
        static readonly Dictionary<string, List<Type>> registered = new Dictionary<string, List<Type>>();
        static readonly List<KeyValuePair<string, Converter<string, Type>>> packages = new List<KeyValuePair<string, Converter<string, Type>>>();
        static readonly HashSet<Assembly> indexed = new HashSet<Assembly>(), typeRegs = new HashSet<Assembly>();
        static readonly ConcurrentDictionary<Type, bool> javaSide = new ConcurrentDictionary<Type, bool>();
        static readonly ConcurrentDictionary<string, MethodBase> methodCache = new ConcurrentDictionary<string, MethodBase>();
        static readonly ConcurrentDictionary<string, Tuple<MethodInfo, Delegate>> managedCache = new ConcurrentDictionary<string, Tuple<MethodInfo, Delegate>>();
        static volatile bool scanned, started;

        // ---- start, class registry, type lookup ----

        // What the runtime does at start: finds every Java-side class and runs each assembly's type registrations.
        public static void Start()
        {
            EnsureScanned();
            Assembly[] all;
            lock (scanGate) { started = true; all = indexed.ToArray(); }
            foreach (var a in all) RunTypeRegistrations(a);
        }

        static void EnsureScanned()
        {
            if (scanned) return;
            lock (scanGate)
            {
                if (scanned) return;
                AppDomain.CurrentDomain.AssemblyLoad += (s, e) => { if (Index(e.LoadedAssembly) && started) RunTypeRegistrations(e.LoadedAssembly); };
                var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
                var seen = new HashSet<string>(queue.Select(a => a.GetName().Name));
                // The class path: every assembly beside the app, as every class of an APK is loadable.
                foreach (var f in System.IO.Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                    try { var n = AssemblyName.GetAssemblyName(f); if (!Skip(n.Name) && seen.Add(n.Name)) queue.Enqueue(Assembly.Load(n)); } catch (Exception) { }
                while (queue.Count > 0)
                {
                    var a = queue.Dequeue();
                    Index(a);
                    if (a.IsDynamic || Skip(a.GetName().Name)) continue;
                    foreach (var r in a.GetReferencedAssemblies())
                        if (!Skip(r.Name) && seen.Add(r.Name))
                            try { queue.Enqueue(Assembly.Load(r)); } catch (Exception) { }
                }
                scanned = true;
            }
        }

        static bool Skip(string n) => n == "mscorlib" || n == "netstandard" || n == "System" || n.StartsWith("System.") ||
            n.StartsWith("Microsoft.") || n.StartsWith("xunit") || n.StartsWith("testhost") || n.StartsWith("NuGet.");

        static bool Index(Assembly a)
        {
            if (a.IsDynamic || Skip(a.GetName().Name)) return false;
            lock (scanGate)
            {
                if (!indexed.Add(a)) return false;
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                {
                    try
                    {
                        var jc = t.GetCustomAttribute<JavaClassAttribute>(false);
                        if (jc != null) javaClasses[jc.Name] = t;
                        var r = t.GetCustomAttribute<RegisterAttribute>(false);
                        if (r != null)
                        {
                            if (!registered.TryGetValue(r.Name, out var l)) registered[r.Name] = l = new List<Type>();
                            l.Add(t);
                        }
                    }
                    catch (Exception) { }
                }
                return true;
            }
        }

        static void RunTypeRegistrations(Assembly a)
        {
            lock (scanGate) if (!typeRegs.Add(a)) return;
            var m = a.GetType("Java.Interop.__TypeRegistrations", false)?.GetMethod("RegisterPackages", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null) Run(m, null, Array.Empty<object>());
        }

        internal static void RegisterPackages(string[] names, Converter<string, Type>[] lookups)
        {
            lock (scanGate) for (int i = 0; i < names.Length; i++) packages.Add(new KeyValuePair<string, Converter<string, Type>>(names[i], lookups[i]));
        }

        // The Java-side C# class registered for a JNI class name, or null.
        public static Type FindJavaClass(string jniName)
        {
            EnsureScanned();
            lock (scanGate) return jniName != null && javaClasses.TryGetValue(jniName, out var t) ? t : null;
        }

        // The managed peer type for a JNI class name: registered packages first, then [Register] on loaded types.
        public static Type LookupType(string jniName)
        {
            EnsureScanned();
            int slash = jniName.LastIndexOf('/');
            var pkg = slash < 0 ? "" : jniName.Substring(0, slash);
            KeyValuePair<string, Converter<string, Type>>[] ps;
            lock (scanGate) ps = packages.ToArray();
            foreach (var p in ps)
                if (p.Key == pkg && p.Value(jniName) is Type t) return t;
            return Registered(jniName).FirstOrDefault();
        }

        static List<Type> Registered(string jniName)
        {
            EnsureScanned();
            lock (scanGate)
                return registered.TryGetValue(jniName, out var l) ? l.OrderBy(Rank).ToList() : new List<Type>();
        }

        static int Rank(Type t) => t.IsDefined(typeof(ObsoleteAttribute), false) ? 4 : t.Name.EndsWith("Invoker") ? 3 : t.IsInterface ? 0 : 1;

        internal static string JniName(Type t)
        {
            var r = t.GetCustomAttribute<RegisterAttribute>(false);
            if (r != null) return r.Name;
            var n = t.Name;
            for (var d = t.DeclaringType; d != null; d = d.DeclaringType) n = d.Name + "_" + n;
            var ns = t.Namespace;
            // A type without [Register] gets its namespace in lower case as its package, so
            // Foo.Bar.Outer+Inner gives foo/bar/Outer_Inner and a generic List`1 gives List_1,
            // where Xamarin.Android by default names such packages from a crc64 hash.
            return (string.IsNullOrEmpty(ns) ? "" : ns.ToLowerInvariant().Replace('.', '/') + "/") + n.Replace('`', '_');
        }

        internal static string JavaClassNameOf(Type t)
        {
            for (var c = t; c != null && c != typeof(JavaInstance); c = c.BaseType)
                if (c.GetCustomAttribute<JavaClassAttribute>(false) is JavaClassAttribute a) return a.Name;
            return "java/lang/Object";
        }

        static string SuperOf(string name)
        {
            var jt = FindJavaClass(name);
            if (jt != null)
            {
                var a = jt.GetCustomAttribute<JavaClassAttribute>(false);
                if (a.Super != null) return a.Super;
                for (var c = jt.BaseType; c != null && c != typeof(JavaInstance); c = c.BaseType)
                    if (c.GetCustomAttribute<JavaClassAttribute>(false) is JavaClassAttribute b) return b.Name;
            }
            var mt = Registered(name).FirstOrDefault(t => !t.IsInterface);
            if (mt?.BaseType != null && mt.BaseType != typeof(object)) return JniName(mt.BaseType);
            // A class that no type here describes gets java/lang/Object as its superclass instead
            // of failing as it would in a JVM, and java/lang/Object gives null, which ends the
            // walks up the chain.
            return name == "java/lang/Object" ? null : "java/lang/Object";
        }

        // Every JNI class and interface name the object is an instance of.
        static HashSet<string> ClassesOf(object e)
        {
            var set = new HashSet<string>();
            void Chain(string n)
            {
                for (int i = 0; n != null && i < 64; i++, n = SuperOf(n))
                {
                    set.Add(n);
                    if (FindJavaClass(n)?.GetCustomAttribute<JavaClassAttribute>(false)?.Interfaces is string[] ifs) set.UnionWith(ifs);
                    foreach (var mt in Registered(n).Where(t => !t.IsInterface)) Managed(mt);
                }
            }
            void Managed(Type t)
            {
                foreach (var i in t.GetInterfaces())
                    if (i.GetCustomAttribute<RegisterAttribute>(false) is RegisterAttribute r) set.Add(r.Name);
            }
            switch (e)
            {
                case JavaInstance ji:
                    Chain(ji.JniClassName);
                    for (var t = ji.GetType(); t != typeof(JavaInstance); t = t.BaseType)
                        if (t.GetCustomAttribute<JavaClassAttribute>(false) is JavaClassAttribute a) Chain(a.Name);
                    if (PeerOf(ji.handle) is JObject p)
                    {
                        for (var t = p.GetType(); t != null && t != typeof(object); t = t.BaseType) set.Add(JniName(t));
                        Managed(p.GetType());
                    }
                    break;
                case string _: set.UnionWith(new[] { "java/lang/String", "java/lang/CharSequence", "java/io/Serializable" }); break;
                case IDictionary _: set.UnionWith(new[] { "java/util/HashMap", "java/util/AbstractMap", "java/util/Map" }); break;
                case null: break;
                default: set.Add(ClassNameOf(e)); break;
            }
            set.Add("java/lang/Object");
            return set;
        }

        static string ClassNameOf(object e) => e switch
        {
            JavaInstance ji => ji.JniClassName,
            string _ => "java/lang/String",
            IDictionary _ => "java/util/HashMap",
            JClass _ => "java/lang/Class",
            Array a => "[" + Desc(a.GetType().GetElementType()),
            bool _ => "java/lang/Boolean", int _ => "java/lang/Integer", long _ => "java/lang/Long", short _ => "java/lang/Short",
            sbyte _ => "java/lang/Byte", char _ => "java/lang/Character", float _ => "java/lang/Float", double _ => "java/lang/Double",
            _ => "java/lang/Object",
        };

        static string Desc(Type t) =>
            t == typeof(bool) ? "Z" : t == typeof(sbyte) || t == typeof(byte) ? "B" : t == typeof(char) ? "C" : t == typeof(short) ? "S" :
            t == typeof(int) ? "I" : t == typeof(long) ? "J" : t == typeof(float) ? "F" : t == typeof(double) ? "D" :
            t == typeof(string) ? "Ljava/lang/String;" : t.IsArray ? "[" + Desc(t.GetElementType()) :
            "L" + (typeof(JavaInstance).IsAssignableFrom(t) ? JavaClassNameOf(t) : typeof(JObject).IsAssignableFrom(t) || t.IsInterface ? JniName(t) : "java/lang/Object") + ";";

        internal static string ClassNameOfInstance(IntPtr h) => ClassNameOf(Raw(h));

        internal static bool IsInstanceOf(IntPtr h, string cls)
        {
            var e = Raw(h);
            // A null reference gives false here, whereas JNI IsInstanceOf returns true for null.
            if (e == null) return false;
            if (ClassesOf(e).Contains(cls)) return true;
            // A Java-side object that has every method of a bound interface implements it.
            var jt = e.GetType();
            // Java's instanceof follows only declared supertypes, but this match also accepts a
            // class that never declares the interface, and it compares method names only, not
            // signatures.
            var itf = Registered(cls).FirstOrDefault(t => t.IsInterface);
            if (itf == null || !(e is JavaInstance) || jt == typeof(JavaInstance)) return false;
            var names = itf.GetMethods().Select(m => m.GetCustomAttribute<RegisterAttribute>()?.Name).Where(n => n != null).ToList();
            return names.Count > 0 && names.All(n => jt.GetMethods().Any(m => m.Name == n));
        }

        // ---- handle table ----

        static IntPtr Next() => (IntPtr)Interlocked.Add(ref next, 8);

        internal static IntPtr Register(JavaInstance ji)
        {
            lock (gate)
            {
                if (ji.handle == IntPtr.Zero) { ji.handle = Next(); objects[ji.handle] = ji; }
                return ji.handle;
            }
        }

        internal static IntPtr NewLocal(object value)
        {
            lock (gate) { var h = Next(); objects[h] = value; return h; }
        }

        /// <summary>
        /// Handles here name objects, not references: deleting one drops a string, array, map or
        /// boxed value from the table for good, while Java-side instances, classes and objects with
        /// a peer are never dropped; in JNI each reference is deleted on its own and the object
        /// stays while others refer to it.
        /// </summary>
        internal static void DeleteRef(IntPtr h)
        {
            lock (gate)
                if (objects.TryGetValue(h, out var e) && !(e is JavaInstance) && !(e is JClass) && !peers.ContainsKey(h)) objects.Remove(h);
        }

        static object Raw(IntPtr h)
        {
            if (h == IntPtr.Zero) return null;
            lock (gate) if (objects.TryGetValue(h, out var e)) return e;
            // A deleted or unknown handle throws here, where using one in JNI is undefined
            // behaviour.
            throw new ArgumentException("JNI handle 0x" + ((long)h).ToString("x") + " is not a live reference.");
        }

        internal static JObject PeerOf(IntPtr h)
        {
            if (h == IntPtr.Zero) return null;
            lock (gate) return peers.TryGetValue(h, out var p) ? p : null;
        }

        internal static IntPtr ClassHandle(string name)
        {
            lock (gate)
            {
                // Any name gets a class handle, even one that nothing defines, where JNI FindClass
                // fails with NoClassDefFoundError.
                if (!classes.TryGetValue(name, out var h)) { classes[name] = h = Next(); objects[h] = new JClass(name); }
                return h;
            }
        }

        internal static string ClassName(IntPtr h) => Raw(h) is JClass c ? c.Name : throw new ArgumentException("Not a jclass handle.");

        internal static IntPtr MethodId(string name, string sig)
        {
            lock (gate)
            {
                var key = name + "." + sig;
                // A method id depends only on name and signature, so one id serves every class and
                // an unknown method fails only when called, where JNI GetMethodID looks the method
                // up in the class and throws NoSuchMethodError.
                if (!methodIds.TryGetValue(key, out var id)) { methodIds[key] = id = Next(); methodNames[id] = key; }
                return id;
            }
        }

        // ---- peers ----

        static bool HasJavaSide(Type t) => javaSide.GetOrAdd(t, type =>
        {
            for (var c = type; c != null && c != typeof(JObject); c = c.BaseType)
                if (c.GetCustomAttribute<RegisterAttribute>(false) is RegisterAttribute r && FindJavaClass(r.Name) != null) return true;
            return false;
        });

        // A plain managed peer gets a plain Java object; a type with a Java-side class waits for its constructor.
        internal static IntPtr EnsureHandle(JObject o)
        {
            if (HasJavaSide(o.GetType())) return IntPtr.Zero;
            lock (gate)
            {
                if (o.handle != IntPtr.Zero || o.disposed) return o.handle;
                var ji = new JavaInstance { className = JniName(o.GetType()) };
                var h = Register(ji);
                o.handle = h;
                peers[h] = o;
                return h;
            }
        }

        internal static void Attach(IntPtr h, JObject o)
        {
            lock (gate)
            {
                o.handle = h;
                if (h != IntPtr.Zero && (!peers.TryGetValue(h, out var p) || p.disposed)) peers[h] = o;
            }
        }

        internal static void Detach(JObject o)
        {
            lock (gate)
            {
                var h = o.handle;
                if (h != IntPtr.Zero && peers.TryGetValue(h, out var p) && p == o)
                {
                    peers.Remove(h);
                    if (objects.TryGetValue(h, out var e) && !(e is JavaInstance) && !(e is JClass)) objects.Remove(h);
                }
                o.handle = IntPtr.Zero;
                o.disposed = true;
            }
        }

        internal static object GetObject(IntPtr h, JniHandleOwnership transfer, Type want)
        {
            if (h == IntPtr.Zero) return null;
            var e = Raw(h);
            if (PeerOf(h) is JObject p && want.IsInstanceOfType(p)) return p;
            var t = ChooseType(e, want);
            var o = (JObject)Activator.CreateInstance(t, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { h, transfer }, null);
            return PeerOf(h) is JObject q && q != o && want.IsInstanceOfType(q) ? q : o;
        }

        static bool HandleCtor(Type t) => !t.IsAbstract && !t.IsInterface &&
            t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null) != null;

        static Type ChooseType(object e, Type want)
        {
            if (e is JavaInstance ji)
            {
                var names = new List<string>();
                for (var n = ji.JniClassName; n != null && names.Count < 64; n = SuperOf(n)) names.Add(n);
                foreach (var n in names)
                {
                    var cand = Registered(n);
                    var lt = LookupType(n);
                    if (lt != null) cand.Insert(0, lt);
                    foreach (var c in cand) if (want.IsAssignableFrom(c) && HandleCtor(c)) return c;
                }
            }
            if (HandleCtor(want)) return want;
            if (want.IsAssignableFrom(typeof(JObject))) return typeof(JObject);
            return InvokerOf(want) ?? throw new InvalidCastException("No managed type can wrap a " + ClassNameOf(e) + " as " + want.FullName + ".");
        }

        static Type InvokerOf(Type t)
        {
            var conn = t.GetCustomAttribute<RegisterAttribute>(false)?.Connector;
            Type inv = null;
            if (!string.IsNullOrEmpty(conn)) inv = t.Assembly.GetType(conn.Replace('/', '+'), false) ?? ResolveType(conn);
            return inv ?? t.Assembly.GetType(t.FullName + "Invoker", false);
        }

        static Type ResolveType(string aqn)
        {
            var name = aqn.Replace('/', '+');
            var t = Type.GetType(name, false);
            if (t != null) return t;
            var simple = name.Split(',')[0].Trim();
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                if (!a.IsDynamic && a.GetType(simple, false) is Type f) return f;
            return null;
        }

        // ---- values: handles <-> Java-side objects <-> managed objects ----

        // The Java-side view of a handle: a string, an array, a map, a JavaInstance, or the managed peer of a plain Java object.
        public static object FromHandle(IntPtr handle) => Unwrap(Raw(handle));

        static object Unwrap(object e) => e is JavaInstance ji && ji.GetType() == typeof(JavaInstance) && PeerOf(ji.handle) is JObject p ? p : e;

        // A JNI handle for a Java-side value (new local refs for strings, arrays, maps and boxed primitives).
        public static IntPtr ToHandle(object value) => value switch
        {
            null => IntPtr.Zero,
            IntPtr h => h,
            JObject p => p.Handle,
            JavaInstance ji => ji.Handle,
            JClass c => ClassHandle(c.Name),
            _ => NewLocal(value),
        };

        internal static object ToJava(object managed) => managed is JObject p ? Unwrap(Raw(p.Handle)) : managed;

        internal static object ToManaged(object v, Type want)
        {
            if (v == null) return want.IsValueType ? Activator.CreateInstance(want) : null;
            if (typeof(IJavaObject).IsAssignableFrom(want))
            {
                if (want.IsInstanceOfType(v)) return v;
                if (v is JavaInstance ji && PeerOf(ji.handle) is JObject p && want.IsInstanceOfType(p)) return p;
                return GetObject(ToHandle(v), JniHandleOwnership.DoNotTransfer, want);
            }
            return Coerce(v, want);
        }

        static object Coerce(object v, Type want)
        {
            if (v == null) return want.IsValueType ? Activator.CreateInstance(want) : null;
            if (want == typeof(object) || want.IsInstanceOfType(v)) return v;
            if (v is JavaInstance ji && PeerOf(ji.handle) is JObject p && want.IsInstanceOfType(p)) return p;
            if (v is JObject po && po.handle != IntPtr.Zero && Raw(po.handle) is object e && want.IsInstanceOfType(e)) return e;
            if (typeof(IJavaObject).IsAssignableFrom(want)) return ToManaged(v, want);
            if (want == typeof(string)) return v is JObject || v is JavaInstance ? v.ToString() : Convert.ToString(v, CultureInfo.InvariantCulture);
            if (v is Array a && want.IsArray)
            {
                var r = Array.CreateInstance(want.GetElementType(), a.Length);
                CopyArray(a, r);
                return r;
            }
            if (want.IsEnum) return System.Enum.ToObject(want, v);
            if (v is IConvertible && want.IsPrimitive)
            {
                // Convert rounds floating values to the nearest integer, 3.7 to 4 and 2.5 to 2,
                // where a Java narrowing cast truncates them, giving 3 and 2.
                try { return Convert.ChangeType(v, want, CultureInfo.InvariantCulture); }
                catch (OverflowException) { return Wrap(Convert.ToInt64(v), want); }
            }
            return v;
        }

        // Java's narrowing of integral values (wraps instead of throwing).
        static object Wrap(long l, Type t) => unchecked(
            t == typeof(sbyte) ? (sbyte)l : t == typeof(byte) ? (byte)l : t == typeof(short) ? (short)l : t == typeof(ushort) ? (ushort)l :
            t == typeof(char) ? (char)l : t == typeof(int) ? (int)l : t == typeof(uint) ? (uint)l : t == typeof(ulong) ? (ulong)l : (object)l);

        internal static string StringOf(IntPtr h) => Raw(h) is string s ? s : JavaToString(h);

        internal static string JavaToString(IntPtr h)
        {
            if (h == IntPtr.Zero) return null;
            object e;
            lock (gate) if (!objects.TryGetValue(h, out e)) return null;
            return e switch
            {
                string s => s,
                bool b => b ? "true" : "false",
                double d => JavaDouble(d, d.ToString("R", CultureInfo.InvariantCulture)),
                float f => JavaDouble(f, f.ToString("R", CultureInfo.InvariantCulture)),
                JavaInstance ji when ji.GetType() != typeof(JavaInstance) || PeerOf(h) == null => ji.ToString(),
                IConvertible c => c.ToString(CultureInfo.InvariantCulture),
                _ => null,
            };
        }

        // Java's Double/Float.toString of the shortest digits r: at least one fraction digit, "E" notation outside [1e-3, 1e7).
        static string JavaDouble(double d, string r)
        {
            if (double.IsNaN(d) || double.IsInfinity(d)) return double.IsNaN(d) ? "NaN" : d > 0 ? "Infinity" : "-Infinity";
            if (d == 0) return 1 / d < 0 ? "-0.0" : "0.0";
            double a = Math.Abs(d);
            if (a >= 1e-3 && a < 1e7) return r.Contains('.') ? r : r + ".0";
            var u = r.TrimStart('-');
            int e = u.IndexOf('E'), exp;
            string digits;
            if (e >= 0) { exp = int.Parse(u.Substring(e + 1), CultureInfo.InvariantCulture); digits = u.Substring(0, e).Replace(".", ""); }
            else
            {
                var parts = (u + ".").Split('.');
                int z = parts[0] != "0" ? 0 : parts[1].Length - parts[1].TrimStart('0').Length;
                exp = parts[0] != "0" ? parts[0].Length - 1 : -(z + 1);
                digits = (parts[0] + parts[1]).TrimStart('0');
            }
            digits = digits.TrimEnd('0');
            return (d < 0 ? "-" : "") + digits[0] + "." + (digits.Length > 1 ? digits.Substring(1) : "0") + "E" + exp;
        }

        internal static Array RawArray(IntPtr h) => (Array)Raw(h);
        internal static IDictionary MapOf(IntPtr h) => (IDictionary)Raw(h);

        internal static Array ArrayOf(IntPtr h, Type elementType)
        {
            var src = RawArray(h);
            if (src == null) return null;
            var r = Array.CreateInstance(elementType, src.Length);
            if (elementType.IsPrimitive && src.GetType().GetElementType().IsPrimitive) CopyArray(src, r);
            else for (int i = 0; i < src.Length; i++) r.SetValue(ToManaged(src.GetValue(i), elementType), i);
            return r;
        }

        internal static void CopyArray(Array src, Array dst)
        {
            if (src == null || dst == null) throw new Java.Lang.NullPointerException();
            // Primitive arrays are copied as raw bytes up to the shorter byte length, so differing
            // lengths are not an error and differing element types reinterpret bits: int[] {1}
            // into a byte[4] gives 1, 0, 0, 0 on a little-endian host. JNI array region calls are
            // typed and throw ArrayIndexOutOfBoundsException for a region out of bounds.
            if (src.GetType().GetElementType().IsPrimitive && dst.GetType().GetElementType().IsPrimitive)
                Buffer.BlockCopy(src, 0, dst, 0, Math.Min(Buffer.ByteLength(src), Buffer.ByteLength(dst)));
            else
                for (int i = 0; i < Math.Min(src.Length, dst.Length); i++) dst.SetValue(Coerce(src.GetValue(i), dst.GetType().GetElementType()), i);
        }

        // ---- signatures ----

        static string[] ParseSig(string sig, out string ret)
        {
            var list = new List<string>();
            int i = sig.IndexOf('(') + 1;
            while (sig[i] != ')') { int s = i; i = SkipType(sig, i); list.Add(sig.Substring(s, i - s)); }
            ret = sig.Substring(i + 1);
            return list.ToArray();
        }

        static int SkipType(string s, int i)
        {
            while (s[i] == '[') i++;
            return s[i] == 'L' ? s.IndexOf(';', i) + 1 : i + 1;
        }

        static object[] ReadArgs(string[] ps, JniArgumentValue* a)
        {
            var r = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
                r[i] = ps[i][0] switch
                {
                    'Z' => a[i].z, 'B' => a[i].b, 'C' => a[i].c, 'S' => a[i].s, 'I' => a[i].i,
                    'J' => a[i].j, 'F' => a[i].f, 'D' => a[i].d, _ => Unwrap(Raw(a[i].l)),
                };
            return r;
        }

        // A Java-side value as the JNI value of type desc (boxed primitive, or IntPtr handle for references).
        static object ToJni(string desc, object v)
        {
            switch (desc[0])
            {
                case 'V': return null;
                case 'Z': return v != null && Convert.ToBoolean(v);
                case 'B': return (sbyte)Coerce(v ?? 0, typeof(sbyte));
                case 'C': return (char)Coerce(v ?? '\0', typeof(char));
                case 'S': return (short)Coerce(v ?? 0, typeof(short));
                case 'I': return (int)Coerce(v ?? 0, typeof(int));
                case 'J': return (long)Coerce(v ?? 0L, typeof(long));
                case 'F': return (float)Coerce(v ?? 0f, typeof(float));
                case 'D': return (double)Coerce(v ?? 0d, typeof(double));
                default: return ToHandle(v);
            }
        }

        static int Score(ParameterInfo[] pi, string[] ps)
        {
            if (pi.Length != ps.Length) return -1;
            int sum = 0;
            for (int i = 0; i < ps.Length; i++)
            {
                var t = pi[i].ParameterType;
                int s = ps[i][0] == '[' ? (t.IsArray ? 3 : t == typeof(object) ? 1 : -1)
                    : ps[i][0] == 'L' ? (t.IsPrimitive ? -1 : ps[i] == "Ljava/lang/String;" ? (t == typeof(string) ? 3 : 1) : t == typeof(string) ? 0 : 2)
                    : t == typeof(object) ? 1 : !t.IsPrimitive ? -1 : Desc(t) == ps[i] ? 3 : 2;
                if (s < 0) return -1;
                sum += s;
            }
            return sum;
        }

        static T Best<T>(IEnumerable<T> all, string[] ps) where T : MethodBase
        {
            T best = null;
            int score = -1;
            foreach (var m in all)
            {
                var s = Score(m.GetParameters(), ps);
                if (s > score) { best = m; score = s; }
            }
            return best;
        }

        static MethodInfo FindMethod(Type t, string name, string[] ps, bool isStatic)
        {
            var key = t.AssemblyQualifiedName + "|" + name + "|" + string.Concat(ps) + "|" + isStatic;
            return (MethodInfo)methodCache.GetOrAdd(key, _ =>
            {
                var all = t.GetMethods(BindingFlags.Public | (isStatic ? BindingFlags.Static | BindingFlags.FlattenHierarchy : BindingFlags.Instance))
                    .Where(m => m.DeclaringType != typeof(object) && m.DeclaringType != typeof(JavaInstance)).ToList();
                // A JVM needs the exact name and descriptor, but here the best-scoring public
                // method wins, the return type is not compared, and, failing an exact name, a name
                // differing only in case matches, so getValue(I) can land on a GetValue(long)
                // scoring 2.
                return Best(all.Where(m => m.Name == name), ps) ?? Best(all.Where(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase)), ps);
            });
        }

        static MethodInfo FindStatic(string cls, string name, string[] ps)
        {
            for (int i = 0; cls != null && i < 64; i++, cls = SuperOf(cls))
                if (FindJavaClass(cls) is Type jt && FindMethod(jt, name, ps, true) is MethodInfo m) return m;
            return null;
        }

        static object Run(MethodBase m, object target, object[] args)
        {
            var pi = m.GetParameters();
            if (pi.Length != args.Length) throw new Java.Lang.Error("java.lang.IllegalArgumentException: " + m.Name + " takes " + pi.Length + " arguments, got " + args.Length);
            var conv = new object[args.Length];
            for (int i = 0; i < args.Length; i++) conv[i] = Coerce(args[i], pi[i].ParameterType);
            // An exception from the called C# method is rethrown as itself with its stack kept,
            // not turned into a pending Java exception as a JVM call would be.
            try { return m.Invoke(target, conv); }
            catch (TargetInvocationException e) when (e.InnerException != null) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        static Java.Lang.Error NoSuchMethod(string cls, string name, string sig) => new Java.Lang.Error("java.lang.NoSuchMethodError: " + cls + "." + name + sig);

        static JavaInstance Instance(IntPtr h) => Raw(h) as JavaInstance ?? throw new Java.Lang.NullPointerException("JNI call on a null or non-instance reference");

        // ---- JNI entry points used by JniPeerMembers / JNIEnv ----

        internal static object Invoke(JniPeerMembers m, CallKind kind, IJavaPeerable self, string encoded, JniArgumentValue* args)
        {
            int dot = encoded.IndexOf('.');
            string name = encoded.Substring(0, dot), sig = encoded.Substring(dot + 1);
            var ps = ParseSig(sig, out var ret);
            var vals = ReadArgs(ps, args);
            object r;
            if (kind == CallKind.Static)
                r = Run(FindStatic(m.JniPeerTypeName, name, ps) ?? throw NoSuchMethod(m.JniPeerTypeName, name, sig), null, vals);
            else
            {
                var ji = Instance(self.PeerReference.Handle);
                bool nonvirtual = kind == CallKind.Nonvirtual || kind == CallKind.Virtual && self.GetType() != m.ManagedPeerType;
                var start = ji.GetType();
                if (nonvirtual && FindJavaClass(m.JniPeerTypeName) is Type jt && jt.IsInstanceOfType(ji)) start = jt;
                var mi = start == typeof(JavaInstance) ? null : FindMethod(start, name, ps, false);
                if (mi != null) r = Run(mi, ji, vals);
                else if (!nonvirtual && ji.Peer != null) r = CallManagedOn(ji, name, sig, vals);
                else throw NoSuchMethod(ji.JniClassName, name, sig);
            }
            return ToJni(ret, r);
        }

        internal static IntPtr StartCreate(Type declaringType)
        {
            var own = JniName(declaringType);
            for (var c = declaringType; c != null && c != typeof(JObject); c = c.BaseType)
                if (c.GetCustomAttribute<RegisterAttribute>(false) is RegisterAttribute r && FindJavaClass(r.Name) is Type jt) return Alloc(jt, own);
            return Alloc(typeof(JavaInstance), own);
        }

        internal static IntPtr StartCreate(string className) => Alloc(FindJavaClass(className) ?? typeof(JavaInstance), className);

        // Like JNI AllocObject: the object exists (and can be linked to its peer) before its constructor runs.
        static IntPtr Alloc(Type jt, string className)
        {
            var ji = jt == typeof(JavaInstance) ? new JavaInstance() : (JavaInstance)RuntimeHelpers.GetUninitializedObject(jt);
            ji.className = className;
            return Register(ji);
        }

        internal static void FinishCreate(IntPtr h, string sig, JniArgumentValue* args)
        {
            var ji = Instance(h);
            var ps = ParseSig(sig, out _);
            var vals = ReadArgs(ps, args);
            if (ji.GetType() == typeof(JavaInstance)) return;
            var ctor = Best(ji.GetType().GetConstructors(), ps) ?? throw NoSuchMethod(ji.JniClassName, "<init>", sig);
            Run(ctor, ji, vals);
        }

        internal static void CallMethod(IntPtr obj, IntPtr mid, JniArgumentValue* args)
        {
            string key;
            lock (gate) key = methodNames[mid];
            int dot = key.IndexOf('.');
            string name = key.Substring(0, dot), sig = key.Substring(dot + 1);
            var ps = ParseSig(sig, out _);
            var vals = ReadArgs(ps, args);
            var ji = Instance(obj);
            var mi = ji.GetType() == typeof(JavaInstance) ? null : FindMethod(ji.GetType(), name, ps, false);
            if (mi != null) Run(mi, ji, vals);
            else CallManagedOn(ji, name, sig, vals);
        }

        static MemberInfo FindMember(Type t, string name, bool isStatic)
        {
            var f = BindingFlags.Public | (isStatic ? BindingFlags.Static | BindingFlags.FlattenHierarchy : BindingFlags.Instance);
            return t.GetMember(name, MemberTypes.Field | MemberTypes.Property, f).FirstOrDefault(m => m.DeclaringType != typeof(JavaInstance));
        }

        static object ReadMember(MemberInfo m, object target) => m is FieldInfo fi ? fi.GetValue(target) : ((PropertyInfo)m).GetValue(target);

        static void WriteMember(MemberInfo m, object target, object v)
        {
            if (m is FieldInfo fi) fi.SetValue(target, Coerce(v, fi.FieldType));
            else { var p = (PropertyInfo)m; p.SetValue(target, Coerce(v, p.PropertyType)); }
        }

        static MemberInfo StaticMember(string cls, string name, out string owner)
        {
            owner = cls;
            for (int i = 0; cls != null && i < 64; i++, cls = SuperOf(cls))
                if (FindJavaClass(cls) is Type jt && FindMember(jt, name, true) is MemberInfo m) return m;
            return null;
        }

        // Static fields of a Java class: a public static C# field/property of its Java-side class, else kept per class.
        public static object GetStaticField(string className, string name)
        {
            if (StaticMember(className, name, out var owner) is MemberInfo m) return ReadMember(m, null);
            // A field that no Java-side class declares is kept in a table under the class name the
            // call used, instead of failing with NoSuchFieldError, and it reads as null until set.
            // A superclass and a subclass therefore keep separate values for one name, so setting
            // x through a/B leaves x read through a/A null.
            lock (gate) return statics.TryGetValue(owner + "." + name, out var v) ? v : null;
        }

        public static void SetStaticField(string className, string name, object value)
        {
            if (StaticMember(className, name, out var owner) is MemberInfo m) WriteMember(m, null, value);
            else lock (gate) statics[owner + "." + name] = value;
        }

        internal static object GetFieldValue(JniPeerMembers m, IJavaPeerable self, string encoded)
        {
            int dot = encoded.IndexOf('.');
            string name = encoded.Substring(0, dot), desc = encoded.Substring(dot + 1);
            object v;
            if (self == null) v = GetStaticField(m.JniPeerTypeName, name);
            else
            {
                var ji = Instance(self.PeerReference.Handle);
                // An instance field that no C# member declares is kept per object by name instead
                // of raising NoSuchFieldError. Until set, it reads as null, which ToJni turns into
                // zero, false or a null handle.
                v = FindMember(ji.GetType(), name, false) is MemberInfo mi ? ReadMember(mi, ji) : ji.GetField(name);
            }
            return ToJni(desc, v);
        }

        internal static void SetFieldValue(JniPeerMembers m, IJavaPeerable self, string encoded, object jni)
        {
            int dot = encoded.IndexOf('.');
            string name = encoded.Substring(0, dot), desc = encoded.Substring(dot + 1);
            var v = desc[0] == 'L' || desc[0] == '[' ? Unwrap(Raw((IntPtr)jni)) : jni;
            if (self == null) { SetStaticField(m.JniPeerTypeName, name, v); return; }
            var ji = Instance(self.PeerReference.Handle);
            if (FindMember(ji.GetType(), name, false) is MemberInfo mi) WriteMember(mi, ji, v);
            else ji.SetField(name, v);
        }

        // ---- Java calling managed code ----

        // Java calling a method that a managed peer implements (a listener method or a managed override).
        public static object CallManaged(IntPtr target, string name, string signature, params object[] args)
        {
            var e = Raw(target);
            if (e is JavaInstance ji) return CallManagedOn(ji, name, signature, args);
            return CallManagedPeer(PeerOf(target) ?? throw new Java.Lang.NullPointerException(), target, name, signature, args);
        }

        public static object CallManaged(object target, string name, string signature, params object[] args) => target switch
        {
            null => throw new Java.Lang.NullPointerException("Attempt to invoke " + name + signature + " on a null object reference"),
            JavaInstance ji => CallManagedOn(ji, name, signature, args),
            JObject p => CallManagedPeer(p, p.Handle, name, signature, args),
            IntPtr h => CallManaged(h, name, signature, args),
            _ => throw new ArgumentException("Not a Java object: " + target.GetType().FullName),
        };

        internal static object CallManagedOn(JavaInstance ji, string name, string sig, object[] args)
        {
            var peer = PeerOf(ji.Handle) ?? throw new Java.Lang.Error("java.lang.AbstractMethodError: " + ji.JniClassName + "." + name + sig + " has no managed peer");
            return CallManagedPeer(peer, ji.Handle, name, sig, args);
        }

        internal static object CallVirtual(JavaInstance ji, string name, string sig, object[] args)
        {
            var peer = PeerOf(ji.Handle);
            if (peer != null && Managed(peer.GetType(), name, sig) is Tuple<MethodInfo, Delegate> t && Overridden(peer.GetType(), t.Item1))
                return CallManagedPeer(peer, ji.Handle, name, sig, args);
            var ps = ParseSig(sig, out _);
            var mi = ji.GetType() == typeof(JavaInstance) ? null : FindMethod(ji.GetType(), name, ps, false);
            if (mi != null) return Run(mi, ji, args);
            if (peer != null) return CallManagedPeer(peer, ji.Handle, name, sig, args);
            throw NoSuchMethod(ji.JniClassName, name, sig);
        }

        static bool Overridden(Type type, MethodInfo m)
        {
            if (m.DeclaringType.IsInterface) return true;
            var pt = m.GetParameters().Select(p => p.ParameterType).ToArray();
            for (var t = type; t != null && t != m.DeclaringType; t = t.BaseType)
            {
                var im = t.GetMethod(m.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, pt, null);
                if (im != null && im.IsVirtual) return im.GetCustomAttribute<RegisterAttribute>(false) == null;
            }
            return false;
        }

        // The [Register(name, sig, connector)] method on the type, its bases or interfaces, and the n_* delegate its connector returns.
        static Tuple<MethodInfo, Delegate> Managed(Type type, string name, string sig) => managedCache.GetOrAdd(type.AssemblyQualifiedName + "|" + name + sig, _ =>
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            var found = Bases(type).SelectMany(t => t.GetMethods(all)).Concat(type.GetInterfaces().SelectMany(i => i.GetMethods()))
                .Select(mi => Tuple.Create(mi, mi.GetCustomAttribute<RegisterAttribute>(false)))
                .FirstOrDefault(x => x.Item2 != null && x.Item2.Name == name && x.Item2.Signature == sig && !string.IsNullOrEmpty(x.Item2.Connector));
            if (found == null) return null;
            var conn = found.Item2.Connector;
            int colon = conn.IndexOf(':');
            var host = colon < 0 ? found.Item1.DeclaringType : ResolveType(conn.Substring(colon + 1));
            var mname = colon < 0 ? conn : conn.Substring(0, colon);
            foreach (var h in new[] { host, host != null && host.IsInterface ? InvokerOf(host) : null })
                for (var t = h; t != null; t = t.BaseType)
                    if (t.GetMethod(mname, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) is MethodInfo g)
                        return Tuple.Create(found.Item1, (Delegate)g.Invoke(null, null));
            return null;
        });

        static IEnumerable<Type> Bases(Type t) { for (; t != null; t = t.BaseType) yield return t; }

        static object CallManagedPeer(JObject peer, IntPtr h, string name, string sig, object[] args)
        {
            var d = Managed(peer.GetType(), name, sig)?.Item2
                ?? throw new Java.Lang.Error("java.lang.AbstractMethodError: " + peer.GetType().FullName + " has no [Register(\"" + name + "\", \"" + sig + "\")] method");
            var pi = d.GetType().GetMethod("Invoke").GetParameters();
            args ??= Array.Empty<object>();
            if (pi.Length != args.Length + 2) throw new Java.Lang.Error("java.lang.IllegalArgumentException: " + name + sig + " takes " + (pi.Length - 2) + " arguments");
            var call = new object[pi.Length];
            var temps = new List<IntPtr>();
            // The JNIEnv pointer is always zero here, where a JVM calling a native method passes
            // the calling thread's JNIEnv*.
            call[0] = IntPtr.Zero;
            call[1] = h;
            for (int i = 2; i < pi.Length; i++)
            {
                var a = args[i - 2];
                if (pi[i].ParameterType == typeof(IntPtr)) { var x = ToHandle(a); temps.Add(x); call[i] = x; }
                else call[i] = Coerce(a, pi[i].ParameterType);
            }
            object r;
            try { r = d.DynamicInvoke(call); }
            catch (TargetInvocationException e) when (e.InnerException != null) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            finally { foreach (var x in temps) DeleteRef(x); }
            ParseSig(sig, out var ret);
            if (ret[0] != 'L' && ret[0] != '[') return r;
            var rh = (IntPtr)r;
            var v = Unwrap(Raw(rh));
            DeleteRef(rh);
            return v;
        }
    }
}
