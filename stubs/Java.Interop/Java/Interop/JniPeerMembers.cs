// Stand-in for Java.Interop's JniPeerMembers, JniType, EventHelper and TypeManager (Java.Interop.dll / Mono.Android.dll).
using System;
using Stubs.Jvm;

namespace Java.Interop
{
    public sealed class JniType
    {
        internal JniType(string name) { Name = name; }
        public string Name { get; }
        /// <summary>
        /// Gives a handle for any name without loading a class, unlike Java.Interop, whose JniType
        /// finds the class when built and throws if it does not exist.
        /// </summary>
        public JniObjectReference PeerReference => new JniObjectReference(Vm.ClassHandle(Name), JniObjectReferenceType.Global);
    }

    public unsafe class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType) : this(jniPeerTypeName, managedPeerType, false) { }
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType, bool isInterface)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            JniPeerType = new JniType(jniPeerTypeName);
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods(this);
            InstanceFields = new JniInstanceFields(this);
            StaticFields = new JniStaticFields(this);
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType { get; }
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniStaticFields StaticFields { get; }

        static JniObjectReference Ref(object r) => new JniObjectReference((IntPtr)r, JniObjectReferenceType.Local);

        public sealed class JniInstanceMethods
        {
            readonly JniPeerMembers m;
            internal JniInstanceMethods(JniPeerMembers members) { m = members; }
            object V(string e, IJavaPeerable s, JniArgumentValue* a) => Vm.Invoke(m, Vm.CallKind.Virtual, s, e, a);
            object N(string e, IJavaPeerable s, JniArgumentValue* a) => Vm.Invoke(m, Vm.CallKind.Nonvirtual, s, e, a);
            object A(string e, IJavaPeerable s, JniArgumentValue* a) => Vm.Invoke(m, Vm.CallKind.Abstract, s, e, a);

            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
                => new JniObjectReference(Vm.StartCreate(declaringType), JniObjectReferenceType.Local);
            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
                => Vm.FinishCreate(self.PeerReference.Handle, constructorSignature, parameters);

            public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => V(encodedMember, self, parameters);
            public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (bool)V(encodedMember, self, parameters);
            public sbyte InvokeVirtualSByteMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (sbyte)V(encodedMember, self, parameters);
            public char InvokeVirtualCharMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (char)V(encodedMember, self, parameters);
            public short InvokeVirtualInt16Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (short)V(encodedMember, self, parameters);
            public int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (int)V(encodedMember, self, parameters);
            public long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (long)V(encodedMember, self, parameters);
            public float InvokeVirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (float)V(encodedMember, self, parameters);
            public double InvokeVirtualDoubleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (double)V(encodedMember, self, parameters);
            public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Ref(V(encodedMember, self, parameters));

            public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => N(encodedMember, self, parameters);
            public bool InvokeNonvirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (bool)N(encodedMember, self, parameters);
            public short InvokeNonvirtualInt16Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (short)N(encodedMember, self, parameters);
            public int InvokeNonvirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (int)N(encodedMember, self, parameters);
            public long InvokeNonvirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (long)N(encodedMember, self, parameters);
            public float InvokeNonvirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (float)N(encodedMember, self, parameters);
            public double InvokeNonvirtualDoubleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (double)N(encodedMember, self, parameters);
            public JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Ref(N(encodedMember, self, parameters));

            public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => A(encodedMember, self, parameters);
            public bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (bool)A(encodedMember, self, parameters);
            public short InvokeAbstractInt16Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (short)A(encodedMember, self, parameters);
            public int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (int)A(encodedMember, self, parameters);
            public long InvokeAbstractInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (long)A(encodedMember, self, parameters);
            public float InvokeAbstractSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (float)A(encodedMember, self, parameters);
            public double InvokeAbstractDoubleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (double)A(encodedMember, self, parameters);
            public JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Ref(A(encodedMember, self, parameters));
        }

        public sealed class JniStaticMethods
        {
            readonly JniPeerMembers m;
            internal JniStaticMethods(JniPeerMembers members) { m = members; }
            object S(string e, JniArgumentValue* a) => Vm.Invoke(m, Vm.CallKind.Static, null, e, a);
            public void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters) => S(encodedMember, parameters);
            public bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters) => (bool)S(encodedMember, parameters);
            public short InvokeInt16Method(string encodedMember, JniArgumentValue* parameters) => (short)S(encodedMember, parameters);
            public int InvokeInt32Method(string encodedMember, JniArgumentValue* parameters) => (int)S(encodedMember, parameters);
            public long InvokeInt64Method(string encodedMember, JniArgumentValue* parameters) => (long)S(encodedMember, parameters);
            public float InvokeSingleMethod(string encodedMember, JniArgumentValue* parameters) => (float)S(encodedMember, parameters);
            public double InvokeDoubleMethod(string encodedMember, JniArgumentValue* parameters) => (double)S(encodedMember, parameters);
            public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => Ref(S(encodedMember, parameters));
        }

        public sealed class JniInstanceFields
        {
            readonly JniPeerMembers m;
            internal JniInstanceFields(JniPeerMembers members) { m = members; }
            object G(string e, IJavaPeerable s) => Vm.GetFieldValue(m, s, e);
            void P(string e, IJavaPeerable s, object v) => Vm.SetFieldValue(m, s, e, v);
            public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) => Ref(G(encodedMember, self));
            public bool GetBooleanValue(string encodedMember, IJavaPeerable self) => (bool)G(encodedMember, self);
            public sbyte GetSByteValue(string encodedMember, IJavaPeerable self) => (sbyte)G(encodedMember, self);
            public char GetCharValue(string encodedMember, IJavaPeerable self) => (char)G(encodedMember, self);
            public short GetInt16Value(string encodedMember, IJavaPeerable self) => (short)G(encodedMember, self);
            public int GetInt32Value(string encodedMember, IJavaPeerable self) => (int)G(encodedMember, self);
            public long GetInt64Value(string encodedMember, IJavaPeerable self) => (long)G(encodedMember, self);
            public float GetSingleValue(string encodedMember, IJavaPeerable self) => (float)G(encodedMember, self);
            public double GetDoubleValue(string encodedMember, IJavaPeerable self) => (double)G(encodedMember, self);
            public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value) => P(encodedMember, self, value.Handle);
            public void SetValue(string encodedMember, IJavaPeerable self, bool value) => P(encodedMember, self, value);
            public void SetValue(string encodedMember, IJavaPeerable self, sbyte value) => P(encodedMember, self, value);
            public void SetValue(string encodedMember, IJavaPeerable self, char value) => P(encodedMember, self, value);
            public void SetValue(string encodedMember, IJavaPeerable self, short value) => P(encodedMember, self, value);
            public void SetValue(string encodedMember, IJavaPeerable self, int value) => P(encodedMember, self, value);
            public void SetValue(string encodedMember, IJavaPeerable self, long value) => P(encodedMember, self, value);
            public void SetValue(string encodedMember, IJavaPeerable self, float value) => P(encodedMember, self, value);
            public void SetValue(string encodedMember, IJavaPeerable self, double value) => P(encodedMember, self, value);
        }

        public sealed class JniStaticFields
        {
            readonly JniPeerMembers m;
            internal JniStaticFields(JniPeerMembers members) { m = members; }
            object G(string e) => Vm.GetFieldValue(m, null, e);
            void P(string e, object v) => Vm.SetFieldValue(m, null, e, v);
            public JniObjectReference GetObjectValue(string encodedMember) => Ref(G(encodedMember));
            public bool GetBooleanValue(string encodedMember) => (bool)G(encodedMember);
            public short GetInt16Value(string encodedMember) => (short)G(encodedMember);
            public int GetInt32Value(string encodedMember) => (int)G(encodedMember);
            public long GetInt64Value(string encodedMember) => (long)G(encodedMember);
            public float GetSingleValue(string encodedMember) => (float)G(encodedMember);
            public double GetDoubleValue(string encodedMember) => (double)G(encodedMember);
            public void SetValue(string encodedMember, JniObjectReference value) => P(encodedMember, value.Handle);
            public void SetValue(string encodedMember, bool value) => P(encodedMember, value);
            public void SetValue(string encodedMember, short value) => P(encodedMember, value);
            public void SetValue(string encodedMember, int value) => P(encodedMember, value);
            public void SetValue(string encodedMember, long value) => P(encodedMember, value);
            public void SetValue(string encodedMember, float value) => P(encodedMember, value);
            public void SetValue(string encodedMember, double value) => P(encodedMember, value);
        }
    }

    public static class EventHelper
    {
        public static void AddEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor> creator, Action<TInterface> setListener, Action<TImplementor> add)
            where TImplementor : Java.Lang.Object, TInterface
        {
            if (implementor?.Target is not TImplementor impl)
            {
                impl = creator();
                implementor = new WeakReference(impl, true);
                setListener(impl);
            }
            add(impl);
        }

        public static void RemoveEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor, bool> empty, Action<TInterface> unsetListener, Action<TImplementor> remove)
            where TImplementor : Java.Lang.Object, TInterface
        {
            if (implementor?.Target is not TImplementor impl)
                return;
            remove(impl);
            if (empty(impl))
            {
                unsetListener(impl);
                implementor = null;
                impl.Dispose();
            }
        }
    }

    public static class TypeManager
    {
        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups) => Vm.RegisterPackages(packages, lookups);

        // Entries are "java/Name:Managed.Name"; the generator writes '/' for nested managed types, which the
        // runtime accepts by handing back the CLR spelling ('+').
        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            foreach (var m in mappings)
            {
                int c = m.IndexOf(':');
                if (c == javaType.Length && m.StartsWith(javaType, StringComparison.Ordinal))
                    return m.Substring(c + 1).Replace('/', '+');
            }
            return null;
        }
    }
}
