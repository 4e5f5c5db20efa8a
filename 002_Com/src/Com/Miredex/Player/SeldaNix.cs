/*
 * Wraps the Java class com/miredex/player/SeldaNix as a sealed C# subclass of the bound
 * MediaPlayer, and every member forwards to Java through JNI. The string constants copy the Java
 * class's constants. The single-letter properties read and write Java instance fields by a key
 * made of the field name and its type descriptor. The other properties and methods call Java
 * methods by a key made of the method name and its signature. All of these lookups go through one
 * static JniPeerMembers per class. The nested SettingsContentObserver wraps a Java inner class,
 * and its public constructor passes a SeldaNix to Java as the first argument.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Miredex.Player {
  /// <summary>
  /// DoNotGenerateAcw=true means no Java wrapper class is produced for this type, so the Java class
  /// under the registered name must already exist in the app. Because the type is sealed, no C#
  /// subclass can override its Java methods.
  /// </summary>
  [global::Android.Runtime.Register ("com/miredex/player/SeldaNix", DoNotGenerateAcw=true)] public sealed class SeldaNix : global::Com.Miredex.Player.MediaPlayer {
    
    /// <summary>
    /// Const values are compiled into every caller. The Register name only ties each constant to
    /// its Java counterpart, so a change on the Java side is not seen here until the value is
    /// edited and callers are rebuilt.
    /// </summary>
    [global::Android.Runtime.Register ("MIME_TYPE_AAC")]
    public const string MimeTypeAac = "audio/aac";
    
    [global::Android.Runtime.Register ("MIME_TYPE_MPEG")]
    public const string MimeTypeMpeg = "audio/mpeg";
    
    [global::Android.Runtime.Register ("SETTINGS_AUTH_KEY_ID")]
    public const string SettingsAuthKeyId = "auth_key_id";
    
    [global::Android.Runtime.Register ("SETTINGS_AUTH_REGISTERED_USER")]
    public const string SettingsAuthRegisteredUser = "auth_registered_user";
    
    [global::Android.Runtime.Register ("SETTINGS_AUTH_SECRET_KEY")]
    public const string SettingsAuthSecretKey = "auth_secret_key";
    
    [global::Android.Runtime.Register ("SETTINGS_AUTH_TOKEN")]
    public const string SettingsAuthToken = "auth_token";
    
    [global::Android.Runtime.Register ("SETTINGS_AUTH_USER_ID")]
    public const string SettingsAuthUserId = "auth_user_id";
    
    /// <summary>
    /// Unlike most neighbouring values, this one is mixed case. Callers should use the constant
    /// rather than retyping the string, since keys are compared exactly.
    /// </summary>
    [global::Android.Runtime.Register ("SETTINGS_FORCE_DISABLE_EXOPLAYER")]
    public const string SettingsForceDisableExoplayer = "ForceDisableExoPlayer";
    
    [global::Android.Runtime.Register ("SETTINGS_LOW_DELAY")]
    public const string SettingsLowDelay = "low_delay";
    
    [global::Android.Runtime.Register ("SETTINGS_MEDIA_ITEM_METADATA")]
    public const string SettingsMediaItemMetadata = "mediaItemMetadata";
    
    [global::Android.Runtime.Register ("SETTINGS_PLAYER_SERVICES_REGION")]
    public const string SettingsPlayerServicesRegion = "PlayerServicesRegion";
    
    [global::Android.Runtime.Register ("SETTINGS_STATION_BROADCASTER")]
    public const string SettingsStationBroadcaster = "station_broadcaster";
    
    [global::Android.Runtime.Register ("SETTINGS_STATION_MOUNT")]
    public const string SettingsStationMount = "station_mount";
    
    [global::Android.Runtime.Register ("SETTINGS_STATION_NAME")]
    public const string SettingsStationName = "station_name";
    
    [global::Android.Runtime.Register ("SETTINGS_STREAM_MIME_TYPE")]
    public const string SettingsStreamMimeType = "mime_type";
    
    [global::Android.Runtime.Register ("SETTINGS_STREAM_URL")]
    public const string SettingsStreamUrl = "stream_url";
    
    [global::Android.Runtime.Register ("SETTINGS_TARGETING_LOCATION_TRACKING_ENABLED")]
    public const string SettingsTargetingLocationTrackingEnabled = "targeting_location_tracking_enabled";
    
    [global::Android.Runtime.Register ("SETTINGS_TARGETING_PARAMS")]
    public const string SettingsTargetingParams = "targeting_params";
    
    [global::Android.Runtime.Register ("SETTINGS_TIMESHIFT_ENABLED")]
    public const string SettingsTimeshiftEnabled = "timeshift_enabled";
    
    [global::Android.Runtime.Register ("SETTINGS_TRANSPORT")]
    public const string SettingsTransport = "transport";
    
    [global::Android.Runtime.Register ("SETTINGS_TTAGS")]
    public const string SettingsTtags = "ttags";
    
    /// <summary>
    /// The three Transport values are short lowercase tokens, kept separate from the Settings names
    /// above them.
    /// </summary>
    [global::Android.Runtime.Register ("TRANSPORT_FLV")]
    public const string TransportFlv = "flv";
    
    [global::Android.Runtime.Register ("TRANSPORT_HLS")]
    public const string TransportHls = "hls";
    
    [global::Android.Runtime.Register ("TRANSPORT_SC")]
    public const string TransportSc = "sc";

    [global::Android.Runtime.Register ("l")]
    public global::Com.Miredex.Player.MediaPlayer L {
			get {
				// The key "l.Lcom/miredex/player/MediaPlayer;" is the field name plus its JNI type
				// descriptor, and both must match the Java field exactly or the lookup fails.
				// TransferLocalRef lets GetObject take over and release the local reference, and a
				// null field yields a zero handle, which maps to null.
				return global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.MediaPlayer> (_members.InstanceFields.GetObjectValue ("l.Lcom/miredex/player/MediaPlayer;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// ToLocalJniHandle makes a fresh local reference to value, or zero for null. The
				// Java field holds its own reference once set, so the local one is deleted in
				// finally, even when SetValue throws, to keep the JNI local reference table from
				// filling up.
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("l.Lcom/miredex/player/MediaPlayer;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		
		[global::Android.Runtime.Register ("m")]
		public global::Android.Media.AudioManager M {
			get {
				// Same get/set pattern as L, with the key's type part naming
				// android.media.AudioManager.
				return global::Java.Lang.Object.GetObject<global::Android.Media.AudioManager> (_members.InstanceFields.GetObjectValue ("m.Landroid/media/AudioManager;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("m.Landroid/media/AudioManager;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		
		[global::Android.Runtime.Register ("n")]
		public global::Com.Miredex.Player.SeldaNix.SettingsContentObserver N {
			get {
				// In the descriptor, $ marks the Java inner class
				// SeldaNix$SettingsContentObserver, the same name the nested C# class registers
				// below.
				return global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.SeldaNix.SettingsContentObserver> (_members.InstanceFields.GetObjectValue ("n.Lcom/miredex/player/SeldaNix$SettingsContentObserver;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("n.Lcom/miredex/player/SeldaNix$SettingsContentObserver;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		
		[global::Android.Runtime.Register ("o")]
		public global::Com.Miredex.Player.MediaPlayer.IOnCuePointReceivedListener O {
			get {
				// The field's declared Java type is the listener interface nested in MediaPlayer,
				// so any Java object implementing it can be stored. Reading it back goes through
				// GetObject on the handle each time.
				return global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.MediaPlayer.IOnCuePointReceivedListener> (_members.InstanceFields.GetObjectValue ("o.Lcom/miredex/player/MediaPlayer$OnCuePointReceivedListener;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("o.Lcom/miredex/player/MediaPlayer$OnCuePointReceivedListener;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		
		[global::Android.Runtime.Register ("p")]
		public global::Com.Miredex.Player.MediaPlayer.IOnMetaDataReceivedListener P {
			get {
				// Same pattern as O, typed to the OnMetaDataReceivedListener interface nested in
				// MediaPlayer.
				return global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.MediaPlayer.IOnMetaDataReceivedListener> (_members.InstanceFields.GetObjectValue ("p.Lcom/miredex/player/MediaPlayer$OnMetaDataReceivedListener;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("p.Lcom/miredex/player/MediaPlayer$OnMetaDataReceivedListener;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		
		[global::Android.Runtime.Register ("q")]
		public global::Com.Miredex.Player.MediaPlayer.IOnStateChangedListener Q {
			get {
				// Same pattern as O, typed to the OnStateChangedListener interface nested in
				// MediaPlayer.
				return global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.MediaPlayer.IOnStateChangedListener> (_members.InstanceFields.GetObjectValue ("q.Lcom/miredex/player/MediaPlayer$OnStateChangedListener;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("q.Lcom/miredex/player/MediaPlayer$OnStateChangedListener;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		
		[global::Android.Runtime.Register ("s")]
		public global::Com.Miredex.Player.MediaPlayer.IOnInfoListener S {
			get {
				// Same pattern as O, typed to the OnInfoListener interface nested in MediaPlayer.
				return global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.MediaPlayer.IOnInfoListener> (_members.InstanceFields.GetObjectValue ("s.Lcom/miredex/player/MediaPlayer$OnInfoListener;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("s.Lcom/miredex/player/MediaPlayer$OnInfoListener;", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// The new modifier hides MediaPlayer's class_ref, so code in this type gets the handle of
		/// the SeldaNix Java class rather than the parent's.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists, for example one read from
		/// field B. The transfer argument says whether this wrapper takes over the reference it is
		/// given.
		/// </summary>
		internal SeldaNix (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		/// <summary>
		/// A static field initializer with no static constructor. It is initialized before its
		/// first access, so every member above can rely on it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/player/SeldaNix", typeof (SeldaNix));
		
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;Landroid/os/Bundle;)V", "")]
		public unsafe SeldaNix (global::Android.Content.Context? context, global::Android.OS.Bundle? settings) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means the peer was already bound during base construction, as
			// happens when Java creates the object and activates this managed peer. In that case a
			// second Java object must not be created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// stackalloc keeps the two JNI argument slots on the stack. A null context or
				// settings is passed as a zero handle, which Java receives as null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				__args [1] = new JniArgumentValue ((settings == null) ? IntPtr.Zero : ((global::Java.Lang.Object) settings).Handle);
				// Creation happens in two steps around SetHandle. StartCreateInstance obtains the
				// Java object reference, SetHandle takes over that local reference, and
				// FinishCreateInstance completes construction. The signature string must be
				// identical in both calls.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;Landroid/os/Bundle;)V", ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;Landroid/os/Bundle;)V", this, __args);
			} finally {
				// The Java.Lang.Object wrappers of context and settings are kept reachable while
				// only their raw handles sit in __args. Otherwise a finalizer could release a
				// handle before the Java constructor has used it.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (settings);
			}
		}
		
		public unsafe string? AlternateMount {
			[global::Android.Runtime.Register ("getAlternateMount", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getAlternateMount.()Ljava/lang/String;";
				
				// Every read is a fresh JNI call, and no value is cached. GetString converts the
				// returned Java string, releases its local reference, and returns null for a null
				// Java result.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		public unsafe string? CastStreamingUrl {
			[global::Android.Runtime.Register ("getCastStreamingUrl", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getCastStreamingUrl.()Ljava/lang/String;";
				
				// Same call-and-convert pattern as AlternateMount. A null Java string comes back
				// as null.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		public override unsafe int Duration {
			[global::Android.Runtime.Register ("getDuration", "()I", "")]
			get {
				const string __id = "getDuration.()I";
				
				// Overrides the base property so reads through a MediaPlayer reference also reach
				// this Java getter. The int is returned as Java gives it, with no conversion of
				// units.
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				return __rm;
			}
		}
		
		public override unsafe bool IsEventLoggingEnabled {
			[global::Android.Runtime.Register ("isEventLoggingEnabled", "()Z", "")]
			get {
				const string __id = "isEventLoggingEnabled.()Z";
				
				// The Java boolean is returned unchanged on every read, because no state is kept
				// on the C# side.
				var __rm = _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				return __rm;
			}
		}
		
		public override unsafe int Position {
			[global::Android.Runtime.Register ("getPosition", "()I", "")]
			get {
				const string __id = "getPosition.()I";
				
				// Like Duration, a per-call JNI read whose units are whatever getPosition returns.
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				return __rm;
			}
		}
		
		public unsafe string? SideBandMetadataUrl {
			[global::Android.Runtime.Register ("getSideBandMetadataUrl", "()Ljava/lang/String;", "")]
			get {
				const string __id = "getSideBandMetadataUrl.()Ljava/lang/String;";
				
				// Same call-and-convert pattern as AlternateMount, so a null Java string yields
				// null.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		public override unsafe float Volume {
			[global::Android.Runtime.Register ("getVolume", "()F", "")]
			get {
				const string __id = "getVolume.()F";
				
				// The float is read from Java on each access, and the C# side does not cache or
				// round it.
				var __rm = _members.InstanceMethods.InvokeAbstractSingleMethod (__id, this, null);
				return __rm;
			}
			
			[global::Android.Runtime.Register ("setVolume", "(F)V", "")]
			set {
				const string __id = "setVolume.(F)V";
				
				// The value goes to Java unchanged, and the C# side makes no range check before
				// setVolume.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			}
		}
		
		[global::Android.Runtime.Register ("internalPause", "()V", "")]
		public override unsafe void InternalPause ()
		{
			const string __id = "internalPause.()V";
			
			// The Internal* overrides let base MediaPlayer code land here, with each one
			// forwarding straight to the same-named Java method with no C# logic around it.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}
		
		[global::Android.Runtime.Register ("internalPlay", "()V", "")]
		public override unsafe void InternalPlay ()
		{
			const string __id = "internalPlay.()V";
			
			// No arguments are passed, so __args is null rather than an empty buffer.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}
		
		[global::Android.Runtime.Register ("internalRelease", "()V", "")]
		public override unsafe void InternalRelease ()
		{
			const string __id = "internalRelease.()V";
			
			// Forwards the release to Java only. The C# wrapper and its handle stay in place after
			// the call.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}
		
		[global::Android.Runtime.Register ("internalSeekTo", "(I)V", "")]
		public override unsafe void InternalSeekTo (int position)
		{
			const string __id = "internalSeekTo.(I)V";
			
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The int position is handed to Java unchanged. Any limit on the value is left to the
			// Java method, since none is checked here.
			__args [0] = new JniArgumentValue (position);
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}
		
		[global::Android.Runtime.Register ("internalStop", "()V", "")]
		public override unsafe void InternalStop ()
		{
			const string __id = "internalStop.()V";
			
			// Same no-argument forwarding as InternalPause.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}
		
		[global::Android.Runtime.Register ("makeTag", "()Ljava/lang/String;", "")]
		public override unsafe string? MakeTag ()
		{
			const string __id = "makeTag.()Ljava/lang/String;";
			
			// Returns the Java string converted to C#, or null when Java returns null.
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		/// <summary>
		/// A Java inner class whose constructor takes the enclosing SeldaNix instance as its first
		/// argument.
		/// </summary>
		[global::Android.Runtime.Register ("com/miredex/player/SeldaNix$SettingsContentObserver", DoNotGenerateAcw=true)]
		public class SettingsContentObserver : global::Android.Database.ContentObserver {

			[global::Android.Runtime.Register ("a")]
			public bool A {
				get {
					// Reads and writes the Java boolean field a directly. Nothing is cached, so
					// each access crosses into Java.
					return _members.InstanceFields.GetBooleanValue ("a.Z", this);
				}
				set {
					_members.InstanceFields.SetValue ("a.Z", this, value);
				}
			}

			[global::Android.Runtime.Register ("b")]
			public global::Com.Miredex.Player.SeldaNix B {
				get {
					// Field b holds a reference typed to the enclosing SeldaNix class. Its get and
					// set follow the same local-reference handling as SeldaNix.L.
					return global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.SeldaNix> (_members.InstanceFields.GetObjectValue ("b.Lcom/miredex/player/SeldaNix;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("b.Lcom/miredex/player/SeldaNix;", this, new JniObjectReference (native_value));
					} finally {
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			/// <summary>
			/// Hides ContentObserver's class_ref so this nested type resolves its own Java class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Returning the nested class's own _members keeps field and constructor lookups on
				// SeldaNix$SettingsContentObserver instead of ContentObserver.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Protected rather than internal, because this class is not sealed and subclasses need
			/// it to wrap existing Java objects.
			/// </summary>
			protected SettingsContentObserver (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			/// <summary>
			/// Separate from SeldaNix's _members because each JniPeerMembers is bound to one Java
			/// class name.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/player/SeldaNix$SettingsContentObserver", typeof (SettingsContentObserver));
			
			[global::Android.Runtime.Register (".ctor", "(Lcom/miredex/player/SeldaNix;Landroid/os/Handler;)V", "")]
			public unsafe SettingsContentObserver (global::Com.Miredex.Player.SeldaNix? __self, global::Android.OS.Handler? p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The signature is built at run time from the declaring type's JNI name. For this
				// class it becomes "(Lcom/miredex/player/SeldaNix;Landroid/os/Handler;)V", the
				// same as the Register attribute above.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";Landroid/os/Handler;)V";

				// Same early return as in the SeldaNix constructor, for a peer already bound
				// during base construction.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// The outer SeldaNix instance is passed as the first Java argument, and a null
					// __self or p0 is sent as a zero handle.
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					__args [1] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					// Same two-step creation as in the SeldaNix constructor, using the run-time
					// signature string for both calls.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Keeps both arguments reachable until the Java constructor returns, for the
					// same reason as in the SeldaNix constructor.
					global::System.GC.KeepAlive (__self);
					global::System.GC.KeepAlive (p0);
				}
			}
			
		}
	}
}
