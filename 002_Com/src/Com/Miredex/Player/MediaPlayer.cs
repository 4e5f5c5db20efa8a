// Binding of com.miredex.player.MediaPlayer (missing from the first commit), in the generator's style.
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Miredex.Player {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.miredex.player']/class[@name='MediaPlayer']"
	[global::Android.Runtime.Register ("com/miredex/player/MediaPlayer", DoNotGenerateAcw=true)]
	public abstract class MediaPlayer : global::Java.Lang.Object {

		/// <summary>
		/// The Java STATE_* constants, 201 to 206; Register ties each value to its Java field name.
		/// </summary>
		[Register ("STATE_CONNECTING")]
		public const int StateConnecting = 201;

		[Register ("STATE_ERROR")]
		public const int StateError = 202;

		[Register ("STATE_PLAYING")]
		public const int StatePlaying = 203;

		[Register ("STATE_RELEASED")]
		public const int StateReleased = 204;

		[Register ("STATE_STOPPED")]
		public const int StateStopped = 205;

		[Register ("STATE_PAUSED")]
		public const int StatePaused = 206;

		/// <summary>
		/// Every managed subclass shares this lookup table for the Java MediaPlayer class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/player/MediaPlayer", typeof (MediaPlayer));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected MediaPlayer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// The public player calls are final in Java: they keep the state machine and call the internal* methods below.
		public unsafe int State {
			// Every read asks Java; the state is not cached on the managed side.
			[Register ("getState", "()I", "")]
			get { return _members.InstanceMethods.InvokeNonvirtualInt32Method ("getState.()I", this, null); }
		}

		[Register ("play", "()V", "")]
		public unsafe void Play ()
		{
			// The nonvirtual call runs MediaPlayer's own Java play even on a subclass; the
			// Internal* members are the parts subclasses supply.
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("play.()V", this, null);
		}

		[Register ("pause", "()V", "")]
		public unsafe void Pause ()
		{
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("pause.()V", this, null);
		}

		[Register ("stop", "()V", "")]
		public unsafe void Stop ()
		{
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("stop.()V", this, null);
		}

		[Register ("release", "()V", "")]
		public unsafe void Release ()
		{
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("release.()V", this, null);
		}

		// The position is in milliseconds.
		[Register ("seekTo", "(I)V", "")]
		public unsafe void SeekTo (int position)
		{
			// Sends the one int argument to Java's seekTo unchanged.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (position);
			_members.InstanceMethods.InvokeNonvirtualVoidMethod ("seekTo.(I)V", this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.player']/class[@name='MediaPlayer']/method[@name='setOnStateChangedListener' and count(parameter)=1]"
		[Register ("setOnStateChangedListener", "(Lcom/miredex/player/MediaPlayer$OnStateChangedListener;)V", "")]
		public unsafe void SetOnStateChangedListener (global::Com.Miredex.Player.MediaPlayer.IOnStateChangedListener? listener)
		{
			// A null listener becomes a zero handle, which reaches Java as null; the StateChanged
			// remove path uses this to unset the listener.
			IntPtr native_listener = JNIEnv.ToLocalJniHandle (listener);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_listener);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setOnStateChangedListener.(Lcom/miredex/player/MediaPlayer$OnStateChangedListener;)V", this, __args);
			} finally {
				// The local reference made above is freed even if the Java call throws.
				JNIEnv.DeleteLocalRef (native_listener);
				global::System.GC.KeepAlive (listener);
			}
		}

		/// <summary>
		/// Cache for the getDuration callback, filled on the first request from the runtime.
		/// </summary>
		static Delegate? cb_getDuration;
#pragma warning disable 0169
		static Delegate GetGetDurationHandler ()
		{
			if (cb_getDuration == null)
				cb_getDuration = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetDuration);
			return cb_getDuration;
		}

		/// <summary>
		/// Java calling getDuration on a managed subclass lands here; the ! assumes the peer lookup
		/// finds the managed object.
		/// </summary>
		static int n_GetDuration (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.MediaPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Duration;
		}
#pragma warning restore 0169

		/// <summary>
		/// Each subclass supplies the duration, and Java reaches it through GetGetDurationHandler.
		/// </summary>
		public abstract int Duration {
			[Register ("getDuration", "()I", "GetGetDurationHandler")] get;
		}

		static Delegate? cb_isEventLoggingEnabled;
#pragma warning disable 0169
		static Delegate GetIsEventLoggingEnabledHandler ()
		{
			if (cb_isEventLoggingEnabled == null)
				cb_isEventLoggingEnabled = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsEventLoggingEnabled);
			return cb_isEventLoggingEnabled;
		}

		static bool n_IsEventLoggingEnabled (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.MediaPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.IsEventLoggingEnabled;
		}
#pragma warning restore 0169

		public abstract bool IsEventLoggingEnabled {
			[Register ("isEventLoggingEnabled", "()Z", "GetIsEventLoggingEnabledHandler")] get;
		}

		static Delegate? cb_getPosition;
#pragma warning disable 0169
		static Delegate GetGetPositionHandler ()
		{
			if (cb_getPosition == null)
				cb_getPosition = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetPosition);
			return cb_getPosition;
		}

		static int n_GetPosition (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.MediaPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Position;
		}
#pragma warning restore 0169

		public abstract int Position {
			[Register ("getPosition", "()I", "GetGetPositionHandler")] get;
		}

		static Delegate? cb_getVolume;
#pragma warning disable 0169
		static Delegate GetGetVolumeHandler ()
		{
			if (cb_getVolume == null)
				cb_getVolume = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_F) n_GetVolume);
			return cb_getVolume;
		}

		static float n_GetVolume (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.MediaPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Volume;
		}
#pragma warning restore 0169

		static Delegate? cb_setVolume_F;
#pragma warning disable 0169
		static Delegate GetSetVolume_FHandler ()
		{
			if (cb_setVolume_F == null)
				cb_setVolume_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPF_V) n_SetVolume_F);
			return cb_setVolume_F;
		}

		static void n_SetVolume_F (IntPtr jnienv, IntPtr native__this, float value)
		{
			// Java's setVolume(float) becomes an assignment to the managed Volume setter.
			global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.MediaPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Volume = value;
		}
#pragma warning restore 0169

		/// <summary>
		/// The getter and setter map to two separate Java methods, each with its own handler.
		/// </summary>
		public abstract float Volume {
			[Register ("getVolume", "()F", "GetGetVolumeHandler")] get;
			[Register ("setVolume", "(F)V", "GetSetVolume_FHandler")] set;
		}

		static Delegate? cb_internalPause;
#pragma warning disable 0169
		static Delegate GetInternalPauseHandler ()
		{
			if (cb_internalPause == null)
				cb_internalPause = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_InternalPause);
			return cb_internalPause;
		}

		static void n_InternalPause (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.MediaPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.InternalPause ();
		}
#pragma warning restore 0169

		[Register ("internalPause", "()V", "GetInternalPauseHandler")]
		public abstract void InternalPause ();

		static Delegate? cb_internalPlay;
#pragma warning disable 0169
		static Delegate GetInternalPlayHandler ()
		{
			if (cb_internalPlay == null)
				cb_internalPlay = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_InternalPlay);
			return cb_internalPlay;
		}

		static void n_InternalPlay (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.MediaPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.InternalPlay ();
		}
#pragma warning restore 0169

		[Register ("internalPlay", "()V", "GetInternalPlayHandler")]
		public abstract void InternalPlay ();

		static Delegate? cb_internalRelease;
#pragma warning disable 0169
		static Delegate GetInternalReleaseHandler ()
		{
			if (cb_internalRelease == null)
				cb_internalRelease = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_InternalRelease);
			return cb_internalRelease;
		}

		static void n_InternalRelease (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.MediaPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.InternalRelease ();
		}
#pragma warning restore 0169

		[Register ("internalRelease", "()V", "GetInternalReleaseHandler")]
		public abstract void InternalRelease ();

		static Delegate? cb_internalSeekTo_I;
#pragma warning disable 0169
		static Delegate GetInternalSeekTo_IHandler ()
		{
			if (cb_internalSeekTo_I == null)
				cb_internalSeekTo_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_InternalSeekTo_I);
			return cb_internalSeekTo_I;
		}

		static void n_InternalSeekTo_I (IntPtr jnienv, IntPtr native__this, int position)
		{
			global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.MediaPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.InternalSeekTo (position);
		}
#pragma warning restore 0169

		[Register ("internalSeekTo", "(I)V", "GetInternalSeekTo_IHandler")]
		public abstract void InternalSeekTo (int position);

		static Delegate? cb_internalStop;
#pragma warning disable 0169
		static Delegate GetInternalStopHandler ()
		{
			if (cb_internalStop == null)
				cb_internalStop = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_InternalStop);
			return cb_internalStop;
		}

		static void n_InternalStop (IntPtr jnienv, IntPtr native__this)
		{
			global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.MediaPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.InternalStop ();
		}
#pragma warning restore 0169

		[Register ("internalStop", "()V", "GetInternalStopHandler")]
		public abstract void InternalStop ();

		static Delegate? cb_makeTag;
#pragma warning disable 0169
		static Delegate GetMakeTagHandler ()
		{
			if (cb_makeTag == null)
				cb_makeTag = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_MakeTag);
			return cb_makeTag;
		}

		/// <summary>
		/// The managed tag is turned into a new Java string for the caller.
		/// </summary>
		static IntPtr n_MakeTag (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.MediaPlayer> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.MakeTag ());
		}
#pragma warning restore 0169

		[Register ("makeTag", "()Ljava/lang/String;", "GetMakeTagHandler")]
		public abstract string? MakeTag ();

		// Metadata.xml XPath interface reference: path="/api/package[@name='com.miredex.player']/interface[@name='MediaPlayer.OnStateChangedListener']"
		[Register ("com/miredex/player/MediaPlayer$OnStateChangedListener", "", "Com.Miredex.Player.MediaPlayer/IOnStateChangedListenerInvoker")]
		public interface IOnStateChangedListener : global::Android.Runtime.IJavaObject {

			/// <summary>
			/// The handler string names the invoker type and the SeldaNix.Android assembly, which
			/// is where the runtime looks for the callback of a managed listener.
			/// </summary>
			[Register ("onStateChanged", "(Lcom/miredex/player/MediaPlayer;I)V", "GetOnStateChanged_Lcom_miredex_player_MediaPlayer_IHandler:Com.Miredex.Player.MediaPlayer/IOnStateChangedListenerInvoker, SeldaNix.Android")]
			void OnStateChanged (global::Com.Miredex.Player.MediaPlayer? p0, int p1);
		}

		/// <summary>
		/// Wraps a Java listener with no managed peer, so that managed code can call it like any
		/// IOnStateChangedListener.
		/// </summary>
		[global::Android.Runtime.Register ("com/miredex/player/MediaPlayer$OnStateChangedListener", DoNotGenerateAcw=true)]
		internal class IOnStateChangedListenerInvoker : global::Java.Lang.Object, IOnStateChangedListener {

			static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/player/MediaPlayer$OnStateChangedListener", typeof (IOnStateChangedListenerInvoker));

			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// The listener object's runtime class, held as a global reference; method IDs are
			/// looked up on it.
			/// </summary>
			IntPtr class_ref;

			public static IOnStateChangedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<IOnStateChangedListener> (handle, transfer)!;
			}

			/// <summary>
			/// Rejects any handle that is not an OnStateChangedListener before the base constructor
			/// stores it.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.miredex.player.MediaPlayer.OnStateChangedListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IOnStateChangedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			static Delegate? cb_onStateChanged_Lcom_miredex_player_MediaPlayer_I;
#pragma warning disable 0169
			static Delegate GetOnStateChanged_Lcom_miredex_player_MediaPlayer_IHandler ()
			{
				if (cb_onStateChanged_Lcom_miredex_player_MediaPlayer_I == null)
					cb_onStateChanged_Lcom_miredex_player_MediaPlayer_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_OnStateChanged_Lcom_miredex_player_MediaPlayer_I);
				return cb_onStateChanged_Lcom_miredex_player_MediaPlayer_I;
			}

			static void n_OnStateChanged_Lcom_miredex_player_MediaPlayer_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
			{
				// A Java call to a managed listener: both the listener and the player are wrapped
				// without taking their references.
				var __this = global::Java.Lang.Object.GetObject<IOnStateChangedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				var p0 = global::Java.Lang.Object.GetObject<global::Com.Miredex.Player.MediaPlayer> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnStateChanged (p0, p1);
			}
#pragma warning restore 0169

			/// <summary>
			/// The method ID is cached per invoker instance after the first call, because it
			/// belongs to that instance's class_ref.
			/// </summary>
			IntPtr id_onStateChanged_Lcom_miredex_player_MediaPlayer_I;
			public unsafe void OnStateChanged (global::Com.Miredex.Player.MediaPlayer? p0, int p1)
			{
				if (id_onStateChanged_Lcom_miredex_player_MediaPlayer_I == IntPtr.Zero)
					id_onStateChanged_Lcom_miredex_player_MediaPlayer_I = JNIEnv.GetMethodID (class_ref, "onStateChanged", "(Lcom/miredex/player/MediaPlayer;I)V");
				JValue* __args = stackalloc JValue [2];
				// A null player reaches Java as null.
				__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JValue (p1);
				// Uses the JValue and CallVoidMethod path instead of the lookup table; the call
				// dispatches virtually on the Java listener.
				JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onStateChanged_Lcom_miredex_player_MediaPlayer_I, __args);
			}
		}

		/// <summary>
		/// Carries onStateChanged's two arguments, exactly as Java passed them, to the StateChanged
		/// handlers.
		/// </summary>
		public class StateChangedEventArgs : global::System.EventArgs {

			public StateChangedEventArgs (global::Com.Miredex.Player.MediaPlayer? p0, int p1)
			{
				this.p0 = p0;
				this.p1 = p1;
			}

			global::Com.Miredex.Player.MediaPlayer? p0;
			public global::Com.Miredex.Player.MediaPlayer? P0 {
				get { return p0; }
			}

			int p1;
			public int P1 {
				get { return p1; }
			}
		}

		/// <summary>
		/// Backed by a Java class under mono/ that forwards onStateChanged into this object; only
		/// the StateChanged event creates it.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/miredex/player/MediaPlayer_OnStateChangedListenerImplementor")]
		internal sealed class IOnStateChangedListenerImplementor : global::Java.Lang.Object, IOnStateChangedListener {

			object sender;

			/// <summary>
			/// Creates the Java object with its no-argument constructor and finishes construction
			/// once this wrapper holds the handle; sender becomes the sender of every event it
			/// raises.
			/// </summary>
			public IOnStateChangedListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/miredex/player/MediaPlayer_OnStateChangedListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}

			/// <summary>
			/// Combines all StateChanged handlers; the event's add and remove accessors edit it.
			/// </summary>
			public EventHandler<StateChangedEventArgs>? Handler;

			public void OnStateChanged (global::Com.Miredex.Player.MediaPlayer? p0, int p1)
			{
				// Read into a local first so that a handler removed on another thread cannot turn
				// it null between the check and the call.
				var __h = Handler;
				if (__h != null)
					__h (sender, new StateChangedEventArgs (p0, p1));
			}

			/// <summary>
			/// RemoveEventHandler calls this after each removal, and true means the last handler is
			/// gone.
			/// </summary>
			internal static bool __IsEmpty (IOnStateChangedListenerImplementor value)
			{
				return value.Handler == null;
			}
		}

		/// <summary>
		/// Held weakly, so the player alone does not keep the implementor alive; once it is
		/// collected, the next add creates and installs a new one.
		/// </summary>
		WeakReference? weak_implementor_SetOnStateChangedListener;

		/// <summary>
		/// The factory EventHelper calls when no live implementor exists; it makes this player the
		/// sender.
		/// </summary>
		IOnStateChangedListenerImplementor __CreateIOnStateChangedListenerImplementor ()
		{
			return new IOnStateChangedListenerImplementor (this);
		}

		// The first handler installs one implementor through setOnStateChangedListener; removing the last one sets it to null.
		public event EventHandler<StateChangedEventArgs> StateChanged {
			add {
				// Reuses the live implementor if there is one; otherwise it creates one, installs
				// it through SetOnStateChangedListener, and then appends the handler.
				global::Java.Interop.EventHelper.AddEventHandler<IOnStateChangedListener, IOnStateChangedListenerImplementor> (ref weak_implementor_SetOnStateChangedListener, __CreateIOnStateChangedListenerImplementor, SetOnStateChangedListener, __h => __h.Handler += value);
			}
			remove {
				// Subtracts the handler, and when __IsEmpty reports none left, sets the Java
				// listener to null.
				global::Java.Interop.EventHelper.RemoveEventHandler<IOnStateChangedListener, IOnStateChangedListenerImplementor> (ref weak_implementor_SetOnStateChangedListener, IOnStateChangedListenerImplementor.__IsEmpty, __v => SetOnStateChangedListener (null), __h => __h.Handler -= value);
			}
		}

		// The other listeners SeldaNix keeps in its fields; nothing in the binding calls their methods.
		[Register ("com/miredex/player/MediaPlayer$OnCuePointReceivedListener", "", "")]
		public interface IOnCuePointReceivedListener : global::Android.Runtime.IJavaObject {
		}

		[Register ("com/miredex/player/MediaPlayer$OnMetaDataReceivedListener", "", "")]
		public interface IOnMetaDataReceivedListener : global::Android.Runtime.IJavaObject {
		}

		[Register ("com/miredex/player/MediaPlayer$OnInfoListener", "", "")]
		public interface IOnInfoListener : global::Android.Runtime.IJavaObject {
		}
	}

	/// <summary>
	/// Wraps Java MediaPlayer objects with no managed subclass, forwarding each abstract member to
	/// the Java method of the real object.
	/// </summary>
	[global::Android.Runtime.Register ("com/miredex/player/MediaPlayer", DoNotGenerateAcw=true)]
	internal class MediaPlayerInvoker : MediaPlayer {

		public MediaPlayerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Keyed to typeof(MediaPlayerInvoker), so ThresholdType identifies the invoker rather than
		/// the abstract base.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/player/MediaPlayer", typeof (MediaPlayerInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// InvokeAbstract* resolves the method on the object's own class, so the Java subclass's
		/// implementation runs.
		/// </summary>
		public override unsafe int Duration {
			[Register ("getDuration", "()I", "GetGetDurationHandler")]
			get { return _members.InstanceMethods.InvokeAbstractInt32Method ("getDuration.()I", this, null); }
		}

		public override unsafe bool IsEventLoggingEnabled {
			[Register ("isEventLoggingEnabled", "()Z", "GetIsEventLoggingEnabledHandler")]
			get { return _members.InstanceMethods.InvokeAbstractBooleanMethod ("isEventLoggingEnabled.()Z", this, null); }
		}

		public override unsafe int Position {
			[Register ("getPosition", "()I", "GetGetPositionHandler")]
			get { return _members.InstanceMethods.InvokeAbstractInt32Method ("getPosition.()I", this, null); }
		}

		public override unsafe float Volume {
			[Register ("getVolume", "()F", "GetGetVolumeHandler")]
			get { return _members.InstanceMethods.InvokeAbstractSingleMethod ("getVolume.()F", this, null); }
			[Register ("setVolume", "(F)V", "GetSetVolume_FHandler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setVolume.(F)V", this, __args);
			}
		}

		[Register ("internalPause", "()V", "GetInternalPauseHandler")]
		public override unsafe void InternalPause ()
		{
			_members.InstanceMethods.InvokeAbstractVoidMethod ("internalPause.()V", this, null);
		}

		[Register ("internalPlay", "()V", "GetInternalPlayHandler")]
		public override unsafe void InternalPlay ()
		{
			_members.InstanceMethods.InvokeAbstractVoidMethod ("internalPlay.()V", this, null);
		}

		[Register ("internalRelease", "()V", "GetInternalReleaseHandler")]
		public override unsafe void InternalRelease ()
		{
			_members.InstanceMethods.InvokeAbstractVoidMethod ("internalRelease.()V", this, null);
		}

		[Register ("internalSeekTo", "(I)V", "GetInternalSeekTo_IHandler")]
		public override unsafe void InternalSeekTo (int position)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (position);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("internalSeekTo.(I)V", this, __args);
		}

		[Register ("internalStop", "()V", "GetInternalStopHandler")]
		public override unsafe void InternalStop ()
		{
			_members.InstanceMethods.InvokeAbstractVoidMethod ("internalStop.()V", this, null);
		}

		[Register ("makeTag", "()Ljava/lang/String;", "GetMakeTagHandler")]
		public override unsafe string? MakeTag ()
		{
			// TransferLocalRef: the returned Java string is converted to a managed string and its
			// local reference released.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeAbstractObjectMethod ("makeTag.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
	}
}
