/*
 * Binds the Java metadata-listener interface to C# so each side can call the other. When managed
 * code calls the interface on a Java object, ITdMetaDataListenerInvoker wraps that object, turns
 * the dictionary into a Java Map and makes a JNI call. When Java calls into a managed
 * implementation, the static handler delegate runs n_OnMetaDataReceived_Ljava_util_Map_, which
 * wraps the raw handles and forwards the call. ITdMetaDataListenerImplementor turns incoming
 * callbacks into a .NET EventHandler call that carries TdMetaDataEventArgs. The abstract
 * TdMetaDataListener class holds only the constants that the Java interface declares.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Miredex.Player.Exoplayer.Extractor.Flv {
 
 /// <java-name>com/miredex/player/exoplayer/extractor/flv/TdMetaDataListener</java-name>
 [global::Android.Runtime.Register ("com/miredex/player/exoplayer/extractor/flv/TdMetaDataListener", "", "Com.Miredex.Player.Exoplayer.Extractor.Flv.ITdMetaDataListenerInvoker")]
 public interface ITdMetaDataListener : global::Android.Runtime.IJavaObject {
  
 	/// <java-name>onMetaDataReceived</java-name>
 	[global::Android.Runtime.Register ("onMetaDataReceived", "(Ljava/util/Map;)V", "GetOnMetaDataReceived_Ljava_util_Map_Handler:Com.Miredex.Player.Exoplayer.Extractor.Flv.ITdMetaDataListenerInvoker, SeldaNix.Android")]
 	void OnMetaDataReceived (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p0);
 
 }
  
  /// <summary>
  ///   <para>Interface definition for a callback to be invoked when a meta data event occurs.</para>
  /// </summary>
  /// <java-name>
  /// com/miredex/player/exoplayer/extractor/flv/TdMetaDataListener
  /// </java-name>
  [global::Android.Runtime.Register ("com/miredex/player/exoplayer/extractor/flv/TdMetaDataListener", DoNotGenerateAcw=true)]
  public abstract class TdMetaDataListener : global::Java.Lang.Object {
    
    /// <summary>
    /// Each constant copies the Java static field named in its Register attribute. Because C#
    /// consts are compiled into the code that uses them, a value changed on the Java side is not
    /// seen here until this code is rebuilt.
    /// </summary>
    [global::Android.Runtime.Register ("KEY_DURATION")]
    public const string KeyDuration = "duration";
    
    [global::Android.Runtime.Register ("KEY_NAME")]
    public const string KeyName = "name";
    
    [global::Android.Runtime.Register ("KEY_TIMESTAMP")]
    public const string KeyTimestamp = "timeStamp";
    
    [global::Android.Runtime.Register ("NAME_CUEPOINT")]
    public const string NameCuepoint = "onCuePoint";
    
    [global::Android.Runtime.Register ("NAME_METADATA")]
    public const string NameMetadata = "onMetaData";
    /// <summary>
    /// The internal constructor keeps other assemblies from deriving from this class or creating
    /// it, so it serves only as a holder for constants.
    /// </summary>
    internal TdMetaDataListener () {}
  }
  
  /// <summary>
  ///   <para>Interface definition for a callback to be invoked when a meta data event occurs.</para>
  /// </summary>
  [global::System.Obsolete ("Use the 'TdMetaDataListener' type. This type will be removed in a future release.", true)]
  [global::Android.Runtime.Register ("com/miredex/player/exoplayer/extractor/flv/TdMetaDataListener", DoNotGenerateAcw=true)]
  public abstract class TdMetaDataListenerConsts : global::Com.Miredex.Player.Exoplayer.Extractor.Flv.TdMetaDataListener {
    /// <summary>
    /// The Obsolete attribute has error set to true, so any use of this type fails to compile. With
    /// the private constructor, the type cannot be used at all.
    /// </summary>
    private TdMetaDataListenerConsts () {}
  }
  
  /// <java-name>
  /// com/miredex/player/exoplayer/extractor/flv/TdMetaDataListener
  /// </java-name>
  [global::Android.Runtime.Register ("com/miredex/player/exoplayer/extractor/flv/TdMetaDataListener", DoNotGenerateAcw=true)]
  internal class ITdMetaDataListenerInvoker : global::Java.Lang.Object, global::Com.Miredex.Player.Exoplayer.Extractor.Flv.ITdMetaDataListener {
    
    /// <summary>
    /// Global reference to the runtime class of the wrapped Java object. The constructor creates
    /// it, method IDs are looked up on it, and Dispose releases it.
    /// </summary>
    IntPtr class_ref;
    
    /// <summary>
    /// This is the Java interface class, not the class of any one object. Validate checks incoming
    /// handles against it.
    /// </summary>
    static IntPtr java_class_ref {
      get { return _members.JniPeerType.PeerReference.Handle; }
    }
    
    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
      get { return _members; }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
    protected override IntPtr ThresholdClass {
      get { return class_ref; }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
    protected override global::System.Type ThresholdType {
      get { return _members.ManagedPeerType; }
    }

    /// <summary>
    /// Gets the managed wrapper for a JNI handle. The transfer value tells whether this call takes
    /// ownership of the reference.
    /// </summary>
    public static global::Com.Miredex.Player.Exoplayer.Extractor.Flv.ITdMetaDataListener GetObject (IntPtr handle, JniHandleOwnership transfer)
    {
      return global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.Exoplayer.Extractor.Flv.ITdMetaDataListener> (handle, transfer);
    }
    /// <summary>
    /// Runs inside the base-constructor argument, so a handle whose object does not implement the
    /// interface throws InvalidCastException before any wrapper is built.
    /// </summary>
    static IntPtr Validate (IntPtr handle)
    {
      if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
        throw new global::System.InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.miredex.player.exoplayer.extractor.flv.TdMetaDataListener"));
      return handle;
    }

    /// <summary>
    /// Clears the field after deleting the reference, so a second Dispose call does not delete the
    /// same global reference again.
    /// </summary>
    protected override void Dispose (bool disposing)
    {
      if (this.class_ref != IntPtr.Zero)
        global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
      this.class_ref = IntPtr.Zero;
      base.Dispose (disposing);
    }

    public ITdMetaDataListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
    {
      // GetObjectClass returns a local reference, which becomes invalid when the current JNI frame
      // ends. It is promoted to a global reference to keep it usable, and the local one is freed
      // at once.
      IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
      this.class_ref = JNIEnv.NewGlobalRef (local_ref);
      JNIEnv.DeleteLocalRef (local_ref);
    }
    static Delegate? cb_onMetaDataReceived_Ljava_util_Map_;
    
    /// <java-name>
    /// onMetaDataReceived
    /// </java-name>
    [global::Android.Runtime.Register ("onMetaDataReceived", "(Ljava/util/Map;)V", "")]
    public unsafe void OnMetaDataReceived (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? p0)
    {
      // The method ID is looked up once per instance, on the object's own class, and reused on
      // later calls.
      if (id_onMetaDataReceived_Ljava_util_Map_ == IntPtr.Zero)
        id_onMetaDataReceived_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "onMetaDataReceived", "(Ljava/util/Map;)V");
      // The dictionary becomes a Java Map local reference. It is deleted after the call, so
      // repeated callbacks do not fill the local reference table.
      IntPtr native_p0 = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.ToLocalJniHandle (p0);
      JValue* __args = stackalloc JValue [1];
      __args [0] = new JValue (native_p0);
      JNIEnv.CallVoidMethod (Handle, id_onMetaDataReceived_Ljava_util_Map_, __args);
      JNIEnv.DeleteLocalRef (native_p0);
    }
    
    /// <summary>
    /// Java binding finds this method by the name given in the interface's Register attribute. The
    /// delegate is built on first request and cached in a static field for later calls.
    /// </summary>
    static Delegate GetOnMetaDataReceived_Ljava_util_Map_Handler ()
    {
      if (cb_onMetaDataReceived_Ljava_util_Map_ == null)
        cb_onMetaDataReceived_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnMetaDataReceived_Ljava_util_Map_);
      return cb_onMetaDataReceived_Ljava_util_Map_;
    }
    
    /// <summary>
    /// DoNotTransfer is used because the Java caller still owns both references. The wrappers only
    /// borrow them for the length of the call.
    /// </summary>
    static void n_OnMetaDataReceived_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
    {
      global::Com.Miredex.Player.Exoplayer.Extractor.Flv.ITdMetaDataListener __this = global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.Exoplayer.Extractor.Flv.ITdMetaDataListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object>? p0 = global::Android.Runtime.JavaDictionary<string, global::Java.Lang.Object>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer)!;
      __this.OnMetaDataReceived (p0);
    }
    
    private IntPtr id_onMetaDataReceived_Ljava_util_Map_;
    
    /// <summary>
    /// Peer metadata for the Java type. It supplies java_class_ref, JniPeerMembers and
    /// ThresholdType.
    /// </summary>
    static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/player/exoplayer/extractor/flv/TdMetaDataListener", typeof (ITdMetaDataListenerInvoker));
    
  }
  
  /// <summary>
  /// Carries the map from one metadata callback to event subscribers. P0 is read-only after
  /// construction.
  /// </summary>
  public class TdMetaDataEventArgs
    : global::System.EventArgs
  {
    public TdMetaDataEventArgs (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p0)
    {
      this.p0 = p0;
    }

    global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p0;
    public global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> P0
    {
      get { return p0; }
    }
  }
  
  [global::Android.Runtime.Register ("mono/com/miredex/player/exoplayer/extractor/flv/TdMetaDataListenerImplementor")]
  internal sealed class ITdMetaDataListenerImplementor : global::Java.Lang.Object, global::Com.Miredex.Player.Exoplayer.Extractor.Flv.ITdMetaDataListener {
    /// <summary>
    /// The Java peer is built with a no-argument constructor. StartCreateInstance supplies a local
    /// reference that this wrapper takes over, and FinishCreateInstance completes construction once
    /// the managed object holds the handle.
    /// </summary>
    public ITdMetaDataListenerImplementor (object sender) : base (
        global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/miredex/player/exoplayer/extractor/flv/TdMetaDataListenerImplementor", "()V"),
        JniHandleOwnership.TransferLocalRef)
    {
      global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
      this.sender = sender;
    }
    
    public void OnMetaDataReceived (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p0)
    {
      // Handler is copied to a local first, so if it is cleared between the null check and the
      // call, the callback still does not throw. With no handler attached, the callback is
      // dropped.
      var __h = Handler;
      if (__h != null)
        __h (sender, new global::Com.Miredex.Player.Exoplayer.Extractor.Flv.TdMetaDataEventArgs (p0));
    }
    
    /// <summary>
    /// Returns true once no handler is attached, for example after every subscriber has been
    /// removed.
    /// </summary>
    internal static bool __IsEmpty (ITdMetaDataListenerImplementor value)
    {
      return value.Handler == null;
    }
    
#pragma warning disable 0169
    /// <summary>
    /// This object is passed as the sender argument each time the event is raised.
    /// </summary>
    private object sender;
#pragma warning restore 0169
    
    public global::System.EventHandler<global::Com.Miredex.Player.Exoplayer.Extractor.Flv.TdMetaDataEventArgs>? Handler;
  }
}
