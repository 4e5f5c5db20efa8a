// Stand-in for Java.Lang.Object, the root of every Java peer (Mono.Android.dll).
using System;
using Android.Runtime;
using Java.Interop;
using Stubs.Jvm;

namespace Java.Lang
{
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));
        internal IntPtr handle;
        internal bool disposed;

        /// <summary>
        /// Creates no Java object, unlike Mono.Android, whose default constructor creates one
        /// through the Java constructor; here Handle makes one on first read.
        /// </summary>
        public Object() { }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero)
                SetHandle(handle, transfer);
        }

        // A plain managed peer (no Java-side class behind its type) gets its Java object on first use.
        public IntPtr Handle => handle != IntPtr.Zero || disposed ? handle : Vm.EnsureHandle(this);

        public JniObjectReference PeerReference => new JniObjectReference(Handle);

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => _members.ManagedPeerType;

        /// <summary>
        /// transfer is ignored and the handle is kept as given, unlike Mono.Android, which makes a
        /// global reference from it and deletes a transferred local one.
        /// </summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer) => Vm.Attach(value, this);

        public Class Class => GetObject<Class>(JNIEnv.GetObjectClass(Handle), JniHandleOwnership.DoNotTransfer);

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => (T)Vm.GetObject(handle, transfer, typeof(T));

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
            => (T)Vm.GetObject(handle, transfer, typeof(T));

        public override string ToString() => Vm.JavaToString(handle) ?? base.ToString();

        public void Dispose()
        {
            Dispose(true);
            Vm.Detach(this);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) { }
    }

    [Register("java/lang/Class", DoNotGenerateAcw = true)]
    public sealed class Class : Object
    {
        internal Class(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }
        public static Class FromType(Type type) => GetObject<Class>(Vm.ClassHandle(JNIEnv.GetJniName(type)), JniHandleOwnership.DoNotTransfer);
        public static Class ForName(string className) => GetObject<Class>(Vm.ClassHandle(className.Replace('.', '/')), JniHandleOwnership.DoNotTransfer);
        public string Name => Vm.ClassName(Handle).Replace('/', '.');
    }

    [Register("java/lang/Enum", DoNotGenerateAcw = true)]
    public abstract class Enum : Object
    {
        protected Enum(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    [Register("java/lang/Number", DoNotGenerateAcw = true)]
    public abstract class Number : Object
    {
        protected Number(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    [Register("java/lang/Double", DoNotGenerateAcw = true)]
    public sealed class Double : Number
    {
        internal Double(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        // Java's Double.parseDouble: trims, accepts NaN/Infinity and a trailing d/f, else NumberFormatException.
        public static double ParseDouble(string s)
        {
            if (s == null) throw new NullPointerException();
            var t = s.Trim();
            var n = t.Length > 0 && "dDfF".IndexOf(t[t.Length - 1]) >= 0 ? t.Substring(0, t.Length - 1) : t;
            if (n == "NaN") return double.NaN;
            if (n == "Infinity" || n == "+Infinity") return double.PositiveInfinity;
            if (n == "-Infinity") return double.NegativeInfinity;
            if (n.Length > 0 && char.IsLetter(n[n.Length - 1]) ||
                !double.TryParse(n, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var v))
                throw new NumberFormatException(t.Length == 0 ? "empty String" : "For input string: \"" + s + "\"");
            return v;
        }
    }

    [Register("java/lang/Runnable", "", "Java.Lang.IRunnableInvoker")]
    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    [Register("mono/java/lang/Runnable")]
    public sealed class Runnable : Object, IRunnable
    {
        readonly Action handler;
        public Runnable(Action handler) { this.handler = handler; }
        public void Run() => handler?.Invoke();
    }

    /// <summary>
    /// Unlike Mono.Android, these exception types have no Java peer: Throwable does not implement
    /// IJavaObject and carries only a message and an inner exception.
    /// </summary>
    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception cause) : base(message, cause) { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class NumberFormatException : IllegalArgumentException
    {
        public NumberFormatException() { }
        public NumberFormatException(string message) : base(message) { }
    }

    public class NullPointerException : RuntimeException
    {
        public NullPointerException() { }
        public NullPointerException(string message) : base(message) { }
    }

    // The VM's linkage errors (no such class/method/field), as a Java VM throws them.
    public class Error : Throwable
    {
        public Error(string message) : base(message) { }
    }
}
