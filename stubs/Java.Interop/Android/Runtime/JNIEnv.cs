// Stand-in for Android.Runtime.JNIEnv, JavaArray<T> and JavaDictionary<K,V> (Mono.Android.dll).
using System;
using System.Collections.Generic;
using Java.Interop;
using Stubs.Jvm;

namespace Android.Runtime
{
    public static unsafe class JNIEnv
    {
        public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : Vm.NewLocal(text);

        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            var s = Vm.StringOf(value);
            if (transfer == JniHandleOwnership.TransferLocalRef) DeleteLocalRef(value);
            return s;
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : value.Handle;

        public static void DeleteLocalRef(IntPtr handle) => Vm.DeleteRef(handle);
        public static void DeleteGlobalRef(IntPtr handle) => Vm.DeleteRef(handle);
        /// <summary>
        /// Returns the same handle instead of a new global reference as JNI does, so
        /// DeleteGlobalRef on the result also removes the original handle.
        /// </summary>
        public static IntPtr NewGlobalRef(IntPtr handle) => handle;

        public static IntPtr NewArray(byte[] array) => array == null ? IntPtr.Zero : Vm.NewLocal(array.Clone());
        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
        {
            var a = Vm.ArrayOf(array_ptr, element_type);
            if (transfer == JniHandleOwnership.TransferLocalRef) DeleteLocalRef(array_ptr);
            return a;
        }
        public static void CopyArray(byte[] src, IntPtr dest) => Vm.CopyArray(src, Vm.RawArray(dest));
        public static void CopyArray(IntPtr src, byte[] dest) => Vm.CopyArray(Vm.RawArray(src), dest);

        public static IntPtr GetObjectClass(IntPtr jobject) => Vm.ClassHandle(Vm.ClassNameOfInstance(jobject));
        public static string GetClassNameFromInstance(IntPtr jobject) => Vm.ClassNameOfInstance(jobject);
        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz) => Vm.IsInstanceOf(obj, Vm.ClassName(clazz));
        public static IntPtr FindClass(string classname) => Vm.ClassHandle(classname.Replace('.', '/'));
        public static string GetJniName(Type type) => Vm.JniName(type);

        /// <summary>
        /// kls is ignored and ids depend only on name and signature, where JNI looks the method up
        /// in that class.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => Vm.MethodId(name, signature);
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod) => Vm.CallMethod(jobject, jmethod, null);
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, JValue* parms) => Vm.CallMethod(jobject, jmethod, (JniArgumentValue*)parms);
        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod, params JValue[] parms)
        {
            fixed (JValue* p = parms) Vm.CallMethod(jobject, jmethod, (JniArgumentValue*)p);
        }

        public static IntPtr StartCreateInstance(string jniClassName, string jniCtorSignature, params JValue[] constructorParameters)
            => Vm.StartCreate(jniClassName);
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters)
        {
            fixed (JValue* p = constructorParameters) Vm.FinishCreate(instance, jniCtorSignature, (JniArgumentValue*)p);
        }
    }

    public class JavaArray<T> : Java.Lang.Object
    {
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
            => (T[])JNIEnv.GetArray(handle, transfer, typeof(T));
    }

    [Register("java/util/HashMap", DoNotGenerateAcw = true)]
    public class JavaDictionary<K, V> : Java.Lang.Object
    {
        public static IntPtr ToLocalJniHandle(IDictionary<K, V> dictionary)
        {
            if (dictionary == null) return IntPtr.Zero;
            var map = new Dictionary<object, object>();
            foreach (var kv in dictionary) map[Vm.ToJava(kv.Key)] = Vm.ToJava(kv.Value);
            return Vm.NewLocal(map);
        }

        public static IDictionary<K, V> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            var map = Vm.MapOf(handle);
            if (map == null) return null;
            var d = new Dictionary<K, V>();
            foreach (System.Collections.DictionaryEntry e in map) d[(K)Vm.ToManaged(e.Key, typeof(K))] = (V)Vm.ToManaged(e.Value, typeof(V));
            if (transfer == JniHandleOwnership.TransferLocalRef) JNIEnv.DeleteLocalRef(handle);
            return d;
        }
    }
}
