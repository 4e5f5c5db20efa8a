/*
 * Lets managed code call a Java analytics tracker class, and lets the Java side call back into
 * managed overrides of its methods. Each outgoing call turns string arguments into JNI local
 * references and packs them, with any primitives, into a stack array. It then looks the Java
 * method up through the shared _members table by a "name.signature" string, invokes it, and
 * deletes the references in a finally block. Each incoming path starts from the handler name in a
 * Register attribute, which yields a cached delegate around an n_ method; that method rebuilds
 * managed arguments and calls the virtual member. The nested Dimension class mirrors the Java
 * enum, reading each constant as a static field and using its own _members table.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Miredex.Util {
	/// <summary>
	/// The Java class already exists under this JNI name, so DoNotGenerateAcw keeps the build from
	/// producing a Java-side wrapper for this type. The class only forwards calls to the existing
	/// Java class.
	/// </summary>
	[global::Android.Runtime.Register ("com/miredex/util/AnalyticsTracker", DoNotGenerateAcw=true)]
	public class AnalyticsTracker : global::Java.Lang.Object {
		/// <summary>
		/// This is the one lookup table for the Java class, keyed by its JNI name. Every method
		/// call in this class passes it a "name.signature" string such as "startTimer.()V", which
		/// it resolves to a JNI method ID. A misspelled name or signature is only detected when
		/// that call runs, not at build time.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/miredex/util/AnalyticsTracker", typeof (AnalyticsTracker));

		/// <summary>
		/// This is the raw JNI handle of the Java class, taken from the peer type that _members
		/// resolved. It hides the base class member of the same name, so code in this type gets
		/// this class rather than java.lang.Object.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The base class gets the lookup table through this override. Returning the same static
		/// instance means every wrapper object shares one set of cached method IDs.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// This reports the Java class the binding was written against. It is paired with
		/// ThresholdType when the runtime decides how to dispatch an instance call.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Java.Interop compares the runtime type of the instance with this type. When they match,
		/// calls use normal Java virtual dispatch. For a managed subclass, they use a non-virtual
		/// call to this class's Java implementation, so a managed override that calls base does not
		/// loop back into itself through Java.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this to wrap a Java object that already exists. The transfer value says
		/// whether the wrapper takes over the given JNI reference. No public constructor is
		/// declared here, so managed code gets instances from GetTracker or from values that Java
		/// hands back.
		/// </summary>
		protected AnalyticsTracker (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// This holds the bridge delegate once it has been built, so later registrations of a
		/// managed subclass reuse it. It stays null until
		/// GetAddDimension_Ljava_lang_String_Ljava_lang_String_Handler is first called.
		/// </summary>
		static Delegate cb_addDimension_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// The third argument of the Register attribute on AddDimension names this method. The
		/// runtime calls it when it binds Java's addDimension to managed code for a subclass that
		/// overrides AddDimension. The cast fixes the delegate shape to two pointers (env, this),
		/// two object references and a void return, which must match n_AddDimension exactly.
		/// JNINativeWrapper.CreateDelegate wraps the method so a managed exception is caught at the
		/// JNI boundary.
		/// </summary>
		static Delegate GetAddDimension_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_addDimension_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_addDimension_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_AddDimension_Ljava_lang_String_Ljava_lang_String_);
			return cb_addDimension_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Java calls this when a managed subclass has overridden AddDimension. The arguments
		/// arrive as raw JNI handles, the first being the calling thread's JNI environment.
		/// </summary>
		static void n_AddDimension_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key, IntPtr native_dimen)
		{
			// The handles belong to the Java caller's local frame, so DoNotTransfer is used and
			// this code must not delete them. GetObject finds or makes the managed wrapper for the
			// Java this.
			global::Com.Miredex.Util.AnalyticsTracker __this = global::Java.Lang.Object.GetObject<global::Com.Miredex.Util.AnalyticsTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// GetString copies the Java string into a managed string without taking ownership of
			// native_key. A null Java string gives a null result here.
			string? key = global::Android.Runtime.JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
			string? dimen = global::Android.Runtime.JNIEnv.GetString (native_dimen, JniHandleOwnership.DoNotTransfer);
			// The null-forgiving operators only silence the compiler, so a null string from Java
			// reaches the override as null even though the parameters are declared non-nullable.
			__this.AddDimension (key!, dimen!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.util']/class[@name='AnalyticsTracker']/method[@name='addDimension' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("addDimension", "(Ljava/lang/String;Ljava/lang/String;)V", "GetAddDimension_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void AddDimension (string key, string dimen)
		{
			// Each NewString creates a JNI local reference to a new Java string holding a copy of
			// the text. Both references must stay valid until the Java call returns, which is why
			// they are deleted only in the finally block.
			IntPtr native_key = global::Android.Runtime.JNIEnv.NewString (key);
			IntPtr native_dimen = global::Android.Runtime.JNIEnv.NewString (dimen);
			try {
				// The argument array lives on the stack for this call only. Its order must follow
				// the signature "(Ljava/lang/String;Ljava/lang/String;)V", so key comes before
				// dimen.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_key);
				__args [1] = new JniArgumentValue (native_dimen);
				// This dispatches as described at ThresholdType. A plain AnalyticsTracker runs
				// Java's addDimension virtually, while a managed subclass gets the non-virtual
				// Java body, so calling base from an override works.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("addDimension.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// The finally block runs even when the Java method throws, so the two local
				// references are released on every path. Without it, repeated calls on a
				// long-lived native thread would fill the local reference table.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_key);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_dimen);
			}
		}

		/// <summary>
		/// This caches the bridge delegate for addType and is built lazily by
		/// GetAddType_Ljava_lang_String_Handler.
		/// </summary>
		static Delegate cb_addType_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on AddType names this method. The cast shape, two pointers, one
		/// reference and void, matches n_AddType_Ljava_lang_String_.
		/// </summary>
		static Delegate GetAddType_Ljava_lang_String_Handler ()
		{
			if (cb_addType_Ljava_lang_String_ == null)
				cb_addType_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddType_Ljava_lang_String_);
			return cb_addType_Ljava_lang_String_;
		}

		/// <summary>
		/// Java calls this for managed overrides of AddType. The string is copied without taking
		/// ownership, and a null from Java passes through as null.
		/// </summary>
		static void n_AddType_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_typeValue)
		{
			global::Com.Miredex.Util.AnalyticsTracker __this = global::Java.Lang.Object.GetObject<global::Com.Miredex.Util.AnalyticsTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? typeValue = global::Android.Runtime.JNIEnv.GetString (native_typeValue, JniHandleOwnership.DoNotTransfer);
			__this.AddType (typeValue!);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.util']/class[@name='AnalyticsTracker']/method[@name='addType' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("addType", "(Ljava/lang/String;)V", "GetAddType_Ljava_lang_String_Handler")]
		public virtual unsafe void AddType (string typeValue)
		{
			// One local reference is needed for the single string argument, and it is released in
			// the finally block below whatever the Java method does.
			IntPtr native_typeValue = global::Android.Runtime.JNIEnv.NewString (typeValue);
			try {
				// There is one slot because the signature "(Ljava/lang/String;)V" takes a single
				// argument.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_typeValue);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("addType.(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_typeValue);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.util']/class[@name='AnalyticsTracker']/method[@name='getTracker' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("getTracker", "(Landroid/content/Context;)Lcom/miredex/util/AnalyticsTracker;", "")]
		public static unsafe global::Com.Miredex.Util.AnalyticsTracker? GetTracker (global::Android.Content.Context? context)
		{
			// The two GetTracker overloads differ only in the Z, a Java boolean, after the Context in
			// the signature's parameter list, and that parameter selects which Java method runs.
			const string __id = "getTracker.(Landroid/content/Context;)Lcom/miredex/util/AnalyticsTracker;";
			// This is a static call, so there is no instance and no virtual or non-virtual choice;
			// StaticMethods resolves getTracker on the Java class directly.
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null context is sent as IntPtr.Zero, which Java receives as null. Otherwise
				// the existing handle of the context's wrapper is passed without making a new
				// reference, so nothing has to be deleted afterwards.
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The result is a new JNI local reference to whatever Java returned, or an empty
				// reference if Java returned null.
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef hands the returned local reference to GetObject, which takes
				// care of it. Deleting __result here as well would free it twice. When Java
				// returns null, the handle is zero and the method returns null, which is why the
				// return type is nullable.
				return global::Java.Lang.Object.GetObject<global::Com.Miredex.Util.AnalyticsTracker> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.util']/class[@name='AnalyticsTracker']/method[@name='getTracker' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='boolean']]"
		[global::Android.Runtime.Register ("getTracker", "(Landroid/content/Context;Z)Lcom/miredex/util/AnalyticsTracker;", "")]
		public static unsafe global::Com.Miredex.Util.AnalyticsTracker? GetTracker (global::Android.Content.Context? context, bool isTritonStdApp)
		{
			// The Z in the signature maps the C# bool to a Java boolean. Apart from that second
			// slot, this overload follows the same path as the one-argument GetTracker.
			const string __id = "getTracker.(Landroid/content/Context;Z)Lcom/miredex/util/AnalyticsTracker;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The bool is passed by value in the second slot, so unlike a string it needs no
				// local reference and no cleanup.
				__args [1] = new JniArgumentValue (isTritonStdApp);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Miredex.Util.AnalyticsTracker> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}

		/// <summary>
		/// This caches the bridge delegate for initialize and is built by GetInitializeHandler on
		/// first use.
		/// </summary>
		static Delegate cb_initialize;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on Initialize names this method. The two-pointer, void shape
		/// matches n_Initialize because the Java method takes no arguments.
		/// </summary>
		static Delegate GetInitializeHandler ()
		{
			if (cb_initialize == null)
				cb_initialize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Initialize);
			return cb_initialize;
		}

		/// <summary>
		/// Java calls this when a managed subclass overrides Initialize. It only has to recover the
		/// managed wrapper for this before calling the virtual method.
		/// </summary>
		static void n_Initialize (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Miredex.Util.AnalyticsTracker __this = global::Java.Lang.Object.GetObject<global::Com.Miredex.Util.AnalyticsTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Initialize ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.util']/class[@name='AnalyticsTracker']/method[@name='initialize' and count(parameter)=0]"
		[global::Android.Runtime.Register ("initialize", "()V", "GetInitializeHandler")]
		public virtual unsafe void Initialize ()
		{
			const string __id = "initialize.()V";

			// A null argument pointer is passed because "()V" takes no arguments, so no stack
			// array or finally cleanup is needed.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// This caches the bridge delegate for startTimer and is built by GetStartTimerHandler on
		/// first request.
		/// </summary>
		static Delegate cb_startTimer;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on StartTimer names this method. It follows the same shape as the
		/// Initialize handler, with no arguments and a void return.
		/// </summary>
		static Delegate GetStartTimerHandler ()
		{
			if (cb_startTimer == null)
				cb_startTimer = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StartTimer);
			return cb_startTimer;
		}

		/// <summary>
		/// Java calls this for managed overrides of StartTimer, after the managed wrapper for the
		/// Java this has been found.
		/// </summary>
		static void n_StartTimer (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Miredex.Util.AnalyticsTracker __this = global::Java.Lang.Object.GetObject<global::Com.Miredex.Util.AnalyticsTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.StartTimer ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.util']/class[@name='AnalyticsTracker']/method[@name='startTimer' and count(parameter)=0]"
		[global::Android.Runtime.Register ("startTimer", "()V", "GetStartTimerHandler")]
		public virtual unsafe void StartTimer ()
		{
			const string __id = "startTimer.()V";

			// This is a no-argument virtual call. Like the other instance methods, it calls Java
			// virtually on a plain AnalyticsTracker and non-virtually on a managed subclass.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// This caches the bridge delegate for stopTimer, which, unlike the other callbacks,
		/// returns a value.
		/// </summary>
		static Delegate cb_stopTimer;
#pragma warning disable 0169
		/// <summary>
		/// The delegate shape ends in J rather than V because Java's stopTimer returns a long, so
		/// n_StopTimer must return a 64-bit value.
		/// </summary>
		static Delegate GetStopTimerHandler ()
		{
			if (cb_stopTimer == null)
				cb_stopTimer = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_J) n_StopTimer);
			return cb_stopTimer;
		}

		/// <summary>
		/// The override's long result is returned straight to the Java caller as a Java long, with
		/// no conversion, since both are 64-bit.
		/// </summary>
		static long n_StopTimer (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Miredex.Util.AnalyticsTracker __this = global::Java.Lang.Object.GetObject<global::Com.Miredex.Util.AnalyticsTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.StopTimer ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.util']/class[@name='AnalyticsTracker']/method[@name='stopTimer' and count(parameter)=0]"
		[global::Android.Runtime.Register ("stopTimer", "()J", "GetStopTimerHandler")]
		public virtual unsafe long StopTimer ()
		{
			const string __id = "stopTimer.()J";

			// InvokeVirtualInt64Method is the variant for a "J" return type. Pairing the "()J"
			// signature with a void or int invoke would make the lookup or the call fail at run
			// time.
			return _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
		}

		/// <summary>
		/// This caches the bridge delegate for trackAdPrerollError, built on the first call to its
		/// handler getter.
		/// </summary>
		static Delegate cb_trackAdPrerollError_Ljava_lang_String_JZ;
#pragma warning disable 0169
		/// <summary>
		/// The delegate shape is two pointers, a reference, a long and a boolean, then void. It
		/// matches the "(Ljava/lang/String;JZ)V" signature and
		/// n_TrackAdPrerollError_Ljava_lang_String_JZ.
		/// </summary>
		static Delegate GetTrackAdPrerollError_Ljava_lang_String_JZHandler ()
		{
			if (cb_trackAdPrerollError_Ljava_lang_String_JZ == null)
				cb_trackAdPrerollError_Ljava_lang_String_JZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJZ_V) n_TrackAdPrerollError_Ljava_lang_String_JZ);
			return cb_trackAdPrerollError_Ljava_lang_String_JZ;
		}

		/// <summary>
		/// Java calls this for managed overrides of TrackAdPrerollError. Only adFormat needs
		/// converting; loadTime and isVideo arrive as plain values.
		/// </summary>
		static void n_TrackAdPrerollError_Ljava_lang_String_JZ (IntPtr jnienv, IntPtr native__this, IntPtr native_adFormat, long loadTime, bool isVideo)
		{
			global::Com.Miredex.Util.AnalyticsTracker __this = global::Java.Lang.Object.GetObject<global::Com.Miredex.Util.AnalyticsTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The string is copied without taking ownership of the caller's reference. A null Java
			// value becomes null despite the non-nullable parameter of the override.
			string? adFormat = global::Android.Runtime.JNIEnv.GetString (native_adFormat, JniHandleOwnership.DoNotTransfer);
			__this.TrackAdPrerollError (adFormat!, loadTime, isVideo);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.util']/class[@name='AnalyticsTracker']/method[@name='trackAdPrerollError' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long'] and parameter[3][@type='boolean']]"
		[global::Android.Runtime.Register ("trackAdPrerollError", "(Ljava/lang/String;JZ)V", "GetTrackAdPrerollError_Ljava_lang_String_JZHandler")]
		public virtual unsafe void TrackAdPrerollError (string adFormat, long loadTime, bool isVideo)
		{
			// Only the string argument needs a JNI local reference. The long and the boolean are
			// copied into the argument array by value.
			IntPtr native_adFormat = global::Android.Runtime.JNIEnv.NewString (adFormat);
			try {
				// The three slots follow the signature order: string, long (J), boolean (Z).
				// Swapping them would pass wrong values, since JNI does no type checking on these
				// arguments.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_adFormat);
				__args [1] = new JniArgumentValue (loadTime);
				__args [2] = new JniArgumentValue (isVideo);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("trackAdPrerollError.(Ljava/lang/String;JZ)V", this, __args);
			} finally {
				// Only the one local reference created above is deleted, because the primitives
				// own no JNI resources.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_adFormat);
			}
		}

		/// <summary>
		/// This caches the bridge delegate for trackAdPrerollSuccess. It has the same shape as the
		/// preroll error callback, since both Java methods share one signature.
		/// </summary>
		static Delegate cb_trackAdPrerollSuccess_Ljava_lang_String_JZ;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on TrackAdPrerollSuccess names this method, and it builds the
		/// delegate on first use.
		/// </summary>
		static Delegate GetTrackAdPrerollSuccess_Ljava_lang_String_JZHandler ()
		{
			if (cb_trackAdPrerollSuccess_Ljava_lang_String_JZ == null)
				cb_trackAdPrerollSuccess_Ljava_lang_String_JZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLJZ_V) n_TrackAdPrerollSuccess_Ljava_lang_String_JZ);
			return cb_trackAdPrerollSuccess_Ljava_lang_String_JZ;
		}

		/// <summary>
		/// Java calls this for managed overrides of TrackAdPrerollSuccess, rebuilding adFormat and
		/// passing loadTime and isVideo through unchanged.
		/// </summary>
		static void n_TrackAdPrerollSuccess_Ljava_lang_String_JZ (IntPtr jnienv, IntPtr native__this, IntPtr native_adFormat, long loadTime, bool isVideo)
		{
			global::Com.Miredex.Util.AnalyticsTracker __this = global::Java.Lang.Object.GetObject<global::Com.Miredex.Util.AnalyticsTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? adFormat = global::Android.Runtime.JNIEnv.GetString (native_adFormat, JniHandleOwnership.DoNotTransfer);
			__this.TrackAdPrerollSuccess (adFormat!, loadTime, isVideo);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.util']/class[@name='AnalyticsTracker']/method[@name='trackAdPrerollSuccess' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='long'] and parameter[3][@type='boolean']]"
		[global::Android.Runtime.Register ("trackAdPrerollSuccess", "(Ljava/lang/String;JZ)V", "GetTrackAdPrerollSuccess_Ljava_lang_String_JZHandler")]
		public virtual unsafe void TrackAdPrerollSuccess (string adFormat, long loadTime, bool isVideo)
		{
			// The same argument packing as TrackAdPrerollError is used. Only the Java method name
			// in the lookup string differs, so the two must be kept apart when editing.
			IntPtr native_adFormat = global::Android.Runtime.JNIEnv.NewString (adFormat);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_adFormat);
				__args [1] = new JniArgumentValue (loadTime);
				__args [2] = new JniArgumentValue (isVideo);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("trackAdPrerollSuccess.(Ljava/lang/String;JZ)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_adFormat);
			}
		}

		/// <summary>
		/// This caches the bridge delegate for trackOnDemandPlayError, a no-argument void method.
		/// </summary>
		static Delegate cb_trackOnDemandPlayError;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on TrackOnDemandPlayError names this method, and it builds the
		/// delegate on the first request.
		/// </summary>
		static Delegate GetTrackOnDemandPlayErrorHandler ()
		{
			if (cb_trackOnDemandPlayError == null)
				cb_trackOnDemandPlayError = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_TrackOnDemandPlayError);
			return cb_trackOnDemandPlayError;
		}

		/// <summary>
		/// Java calls this when a managed subclass overrides TrackOnDemandPlayError.
		/// </summary>
		static void n_TrackOnDemandPlayError (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Miredex.Util.AnalyticsTracker __this = global::Java.Lang.Object.GetObject<global::Com.Miredex.Util.AnalyticsTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TrackOnDemandPlayError ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.util']/class[@name='AnalyticsTracker']/method[@name='trackOnDemandPlayError' and count(parameter)=0]"
		[global::Android.Runtime.Register ("trackOnDemandPlayError", "()V", "GetTrackOnDemandPlayErrorHandler")]
		public virtual unsafe void TrackOnDemandPlayError ()
		{
			const string __id = "trackOnDemandPlayError.()V";

			// There are no arguments, so the argument pointer is null and nothing needs cleaning
			// up.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// This caches the bridge delegate for trackOnDemandPlaySuccess.
		/// </summary>
		static Delegate cb_trackOnDemandPlaySuccess;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on TrackOnDemandPlaySuccess names this method, which has the same
		/// no-argument shape as the play error handler.
		/// </summary>
		static Delegate GetTrackOnDemandPlaySuccessHandler ()
		{
			if (cb_trackOnDemandPlaySuccess == null)
				cb_trackOnDemandPlaySuccess = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_TrackOnDemandPlaySuccess);
			return cb_trackOnDemandPlaySuccess;
		}

		/// <summary>
		/// Java calls this for managed overrides of TrackOnDemandPlaySuccess.
		/// </summary>
		static void n_TrackOnDemandPlaySuccess (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Miredex.Util.AnalyticsTracker __this = global::Java.Lang.Object.GetObject<global::Com.Miredex.Util.AnalyticsTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.TrackOnDemandPlaySuccess ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.util']/class[@name='AnalyticsTracker']/method[@name='trackOnDemandPlaySuccess' and count(parameter)=0]"
		[global::Android.Runtime.Register ("trackOnDemandPlaySuccess", "()V", "GetTrackOnDemandPlaySuccessHandler")]
		public virtual unsafe void TrackOnDemandPlaySuccess ()
		{
			const string __id = "trackOnDemandPlaySuccess.()V";

			// This is a no-argument virtual call, dispatched as described at ThresholdType.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// This caches the bridge delegate for trackStreamingConnectionError. The next four stream
		/// methods use the same two-string-plus-long shape.
		/// </summary>
		static Delegate cb_trackStreamingConnectionError_Ljava_lang_String_Ljava_lang_String_J;
#pragma warning disable 0169
		/// <summary>
		/// The delegate shape is two pointers, two references and a long, then void, matching
		/// "(Ljava/lang/String;Ljava/lang/String;J)V".
		/// </summary>
		static Delegate GetTrackStreamingConnectionError_Ljava_lang_String_Ljava_lang_String_JHandler ()
		{
			if (cb_trackStreamingConnectionError_Ljava_lang_String_Ljava_lang_String_J == null)
				cb_trackStreamingConnectionError_Ljava_lang_String_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLJ_V) n_TrackStreamingConnectionError_Ljava_lang_String_Ljava_lang_String_J);
			return cb_trackStreamingConnectionError_Ljava_lang_String_Ljava_lang_String_J;
		}

		/// <summary>
		/// Java calls this for managed overrides. Both strings are copied from the caller's
		/// references without taking ownership, and loadTime passes through unchanged.
		/// </summary>
		static void n_TrackStreamingConnectionError_Ljava_lang_String_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_mount, IntPtr native_broadcaster, long loadTime)
		{
			global::Com.Miredex.Util.AnalyticsTracker __this = global::Java.Lang.Object.GetObject<global::Com.Miredex.Util.AnalyticsTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? mount = global::Android.Runtime.JNIEnv.GetString (native_mount, JniHandleOwnership.DoNotTransfer);
			string? broadcaster = global::Android.Runtime.JNIEnv.GetString (native_broadcaster, JniHandleOwnership.DoNotTransfer);
			__this.TrackStreamingConnectionError (mount!, broadcaster!, loadTime);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.util']/class[@name='AnalyticsTracker']/method[@name='trackStreamingConnectionError' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='long']]"
		[global::Android.Runtime.Register ("trackStreamingConnectionError", "(Ljava/lang/String;Ljava/lang/String;J)V", "GetTrackStreamingConnectionError_Ljava_lang_String_Ljava_lang_String_JHandler")]
		public virtual unsafe void TrackStreamingConnectionError (string mount, string broadcaster, long loadTime)
		{
			// Two local references are created, one for each string. Both stay alive until the
			// Java call returns and are deleted together in the finally block.
			IntPtr native_mount = global::Android.Runtime.JNIEnv.NewString (mount);
			IntPtr native_broadcaster = global::Android.Runtime.JNIEnv.NewString (broadcaster);
			try {
				// The slot order is mount, broadcaster, loadTime, as the signature requires. Both
				// strings have the same JNI type, so a swap would go undetected.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_mount);
				__args [1] = new JniArgumentValue (native_broadcaster);
				__args [2] = new JniArgumentValue (loadTime);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("trackStreamingConnectionError.(Ljava/lang/String;Ljava/lang/String;J)V", this, __args);
			} finally {
				// Both string references are released on every exit path, including when the Java
				// method throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_mount);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_broadcaster);
			}
		}

		/// <summary>
		/// This caches the bridge delegate for trackStreamingConnectionFailed.
		/// </summary>
		static Delegate cb_trackStreamingConnectionFailed_Ljava_lang_String_Ljava_lang_String_J;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on TrackStreamingConnectionFailed names this method, which builds
		/// the same delegate shape as the connection error handler.
		/// </summary>
		static Delegate GetTrackStreamingConnectionFailed_Ljava_lang_String_Ljava_lang_String_JHandler ()
		{
			if (cb_trackStreamingConnectionFailed_Ljava_lang_String_Ljava_lang_String_J == null)
				cb_trackStreamingConnectionFailed_Ljava_lang_String_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLJ_V) n_TrackStreamingConnectionFailed_Ljava_lang_String_Ljava_lang_String_J);
			return cb_trackStreamingConnectionFailed_Ljava_lang_String_Ljava_lang_String_J;
		}

		/// <summary>
		/// Java calls this for managed overrides of TrackStreamingConnectionFailed.
		/// </summary>
		static void n_TrackStreamingConnectionFailed_Ljava_lang_String_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_mount, IntPtr native_broadcaster, long loadTime)
		{
			global::Com.Miredex.Util.AnalyticsTracker __this = global::Java.Lang.Object.GetObject<global::Com.Miredex.Util.AnalyticsTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? mount = global::Android.Runtime.JNIEnv.GetString (native_mount, JniHandleOwnership.DoNotTransfer);
			string? broadcaster = global::Android.Runtime.JNIEnv.GetString (native_broadcaster, JniHandleOwnership.DoNotTransfer);
			__this.TrackStreamingConnectionFailed (mount!, broadcaster!, loadTime);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.util']/class[@name='AnalyticsTracker']/method[@name='trackStreamingConnectionFailed' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='long']]"
		[global::Android.Runtime.Register ("trackStreamingConnectionFailed", "(Ljava/lang/String;Ljava/lang/String;J)V", "GetTrackStreamingConnectionFailed_Ljava_lang_String_Ljava_lang_String_JHandler")]
		public virtual unsafe void TrackStreamingConnectionFailed (string mount, string broadcaster, long loadTime)
		{
			// The marshalling matches TrackStreamingConnectionError. Only the method name in the
			// lookup string at the invoke differs.
			IntPtr native_mount = global::Android.Runtime.JNIEnv.NewString (mount);
			IntPtr native_broadcaster = global::Android.Runtime.JNIEnv.NewString (broadcaster);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_mount);
				__args [1] = new JniArgumentValue (native_broadcaster);
				__args [2] = new JniArgumentValue (loadTime);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("trackStreamingConnectionFailed.(Ljava/lang/String;Ljava/lang/String;J)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_mount);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_broadcaster);
			}
		}

		/// <summary>
		/// This caches the bridge delegate for trackStreamingConnectionGeoBlocked.
		/// </summary>
		static Delegate cb_trackStreamingConnectionGeoBlocked_Ljava_lang_String_Ljava_lang_String_J;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on TrackStreamingConnectionGeoBlocked names this method.
		/// </summary>
		static Delegate GetTrackStreamingConnectionGeoBlocked_Ljava_lang_String_Ljava_lang_String_JHandler ()
		{
			if (cb_trackStreamingConnectionGeoBlocked_Ljava_lang_String_Ljava_lang_String_J == null)
				cb_trackStreamingConnectionGeoBlocked_Ljava_lang_String_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLJ_V) n_TrackStreamingConnectionGeoBlocked_Ljava_lang_String_Ljava_lang_String_J);
			return cb_trackStreamingConnectionGeoBlocked_Ljava_lang_String_Ljava_lang_String_J;
		}

		/// <summary>
		/// Java calls this for managed overrides of TrackStreamingConnectionGeoBlocked.
		/// </summary>
		static void n_TrackStreamingConnectionGeoBlocked_Ljava_lang_String_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_mount, IntPtr native_broadcaster, long loadTime)
		{
			global::Com.Miredex.Util.AnalyticsTracker __this = global::Java.Lang.Object.GetObject<global::Com.Miredex.Util.AnalyticsTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? mount = global::Android.Runtime.JNIEnv.GetString (native_mount, JniHandleOwnership.DoNotTransfer);
			string? broadcaster = global::Android.Runtime.JNIEnv.GetString (native_broadcaster, JniHandleOwnership.DoNotTransfer);
			__this.TrackStreamingConnectionGeoBlocked (mount!, broadcaster!, loadTime);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.util']/class[@name='AnalyticsTracker']/method[@name='trackStreamingConnectionGeoBlocked' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='long']]"
		[global::Android.Runtime.Register ("trackStreamingConnectionGeoBlocked", "(Ljava/lang/String;Ljava/lang/String;J)V", "GetTrackStreamingConnectionGeoBlocked_Ljava_lang_String_Ljava_lang_String_JHandler")]
		public virtual unsafe void TrackStreamingConnectionGeoBlocked (string mount, string broadcaster, long loadTime)
		{
			// Each string gets a local reference, and both are released in the finally block after
			// the call.
			IntPtr native_mount = global::Android.Runtime.JNIEnv.NewString (mount);
			IntPtr native_broadcaster = global::Android.Runtime.JNIEnv.NewString (broadcaster);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_mount);
				__args [1] = new JniArgumentValue (native_broadcaster);
				__args [2] = new JniArgumentValue (loadTime);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("trackStreamingConnectionGeoBlocked.(Ljava/lang/String;Ljava/lang/String;J)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_mount);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_broadcaster);
			}
		}

		/// <summary>
		/// This caches the bridge delegate for trackStreamingConnectionSuccess.
		/// </summary>
		static Delegate cb_trackStreamingConnectionSuccess_Ljava_lang_String_Ljava_lang_String_J;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on TrackStreamingConnectionSuccess names this method.
		/// </summary>
		static Delegate GetTrackStreamingConnectionSuccess_Ljava_lang_String_Ljava_lang_String_JHandler ()
		{
			if (cb_trackStreamingConnectionSuccess_Ljava_lang_String_Ljava_lang_String_J == null)
				cb_trackStreamingConnectionSuccess_Ljava_lang_String_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLJ_V) n_TrackStreamingConnectionSuccess_Ljava_lang_String_Ljava_lang_String_J);
			return cb_trackStreamingConnectionSuccess_Ljava_lang_String_Ljava_lang_String_J;
		}

		/// <summary>
		/// Java calls this for managed overrides of TrackStreamingConnectionSuccess.
		/// </summary>
		static void n_TrackStreamingConnectionSuccess_Ljava_lang_String_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_mount, IntPtr native_broadcaster, long loadTime)
		{
			global::Com.Miredex.Util.AnalyticsTracker __this = global::Java.Lang.Object.GetObject<global::Com.Miredex.Util.AnalyticsTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? mount = global::Android.Runtime.JNIEnv.GetString (native_mount, JniHandleOwnership.DoNotTransfer);
			string? broadcaster = global::Android.Runtime.JNIEnv.GetString (native_broadcaster, JniHandleOwnership.DoNotTransfer);
			__this.TrackStreamingConnectionSuccess (mount!, broadcaster!, loadTime);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.util']/class[@name='AnalyticsTracker']/method[@name='trackStreamingConnectionSuccess' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='long']]"
		[global::Android.Runtime.Register ("trackStreamingConnectionSuccess", "(Ljava/lang/String;Ljava/lang/String;J)V", "GetTrackStreamingConnectionSuccess_Ljava_lang_String_Ljava_lang_String_JHandler")]
		public virtual unsafe void TrackStreamingConnectionSuccess (string mount, string broadcaster, long loadTime)
		{
			// The two string arguments become local references, held until the Java call returns.
			IntPtr native_mount = global::Android.Runtime.JNIEnv.NewString (mount);
			IntPtr native_broadcaster = global::Android.Runtime.JNIEnv.NewString (broadcaster);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_mount);
				__args [1] = new JniArgumentValue (native_broadcaster);
				__args [2] = new JniArgumentValue (loadTime);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("trackStreamingConnectionSuccess.(Ljava/lang/String;Ljava/lang/String;J)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_mount);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_broadcaster);
			}
		}

		/// <summary>
		/// This caches the bridge delegate for trackStreamingConnectionUnavailable.
		/// </summary>
		static Delegate cb_trackStreamingConnectionUnavailable_Ljava_lang_String_Ljava_lang_String_J;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on TrackStreamingConnectionUnavailable names this method.
		/// </summary>
		static Delegate GetTrackStreamingConnectionUnavailable_Ljava_lang_String_Ljava_lang_String_JHandler ()
		{
			if (cb_trackStreamingConnectionUnavailable_Ljava_lang_String_Ljava_lang_String_J == null)
				cb_trackStreamingConnectionUnavailable_Ljava_lang_String_Ljava_lang_String_J = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLJ_V) n_TrackStreamingConnectionUnavailable_Ljava_lang_String_Ljava_lang_String_J);
			return cb_trackStreamingConnectionUnavailable_Ljava_lang_String_Ljava_lang_String_J;
		}

		/// <summary>
		/// Java calls this for managed overrides of TrackStreamingConnectionUnavailable.
		/// </summary>
		static void n_TrackStreamingConnectionUnavailable_Ljava_lang_String_Ljava_lang_String_J (IntPtr jnienv, IntPtr native__this, IntPtr native_mount, IntPtr native_broadcaster, long loadTime)
		{
			global::Com.Miredex.Util.AnalyticsTracker __this = global::Java.Lang.Object.GetObject<global::Com.Miredex.Util.AnalyticsTracker> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? mount = global::Android.Runtime.JNIEnv.GetString (native_mount, JniHandleOwnership.DoNotTransfer);
			string? broadcaster = global::Android.Runtime.JNIEnv.GetString (native_broadcaster, JniHandleOwnership.DoNotTransfer);
			__this.TrackStreamingConnectionUnavailable (mount!, broadcaster!, loadTime);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.util']/class[@name='AnalyticsTracker']/method[@name='trackStreamingConnectionUnavailable' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='long']]"
		[global::Android.Runtime.Register ("trackStreamingConnectionUnavailable", "(Ljava/lang/String;Ljava/lang/String;J)V", "GetTrackStreamingConnectionUnavailable_Ljava_lang_String_Ljava_lang_String_JHandler")]
		public virtual unsafe void TrackStreamingConnectionUnavailable (string mount, string broadcaster, long loadTime)
		{
			// The same two-reference pattern as the other stream methods applies: create both,
			// call, then delete both in the finally block.
			IntPtr native_mount = global::Android.Runtime.JNIEnv.NewString (mount);
			IntPtr native_broadcaster = global::Android.Runtime.JNIEnv.NewString (broadcaster);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_mount);
				__args [1] = new JniArgumentValue (native_broadcaster);
				__args [2] = new JniArgumentValue (loadTime);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("trackStreamingConnectionUnavailable.(Ljava/lang/String;Ljava/lang/String;J)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_mount);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_broadcaster);
			}
		}

		/// <summary>
		/// The class mirrors the Java enum nested in AnalyticsTracker, whose JNI name uses the $
		/// separator. It is sealed and has no public constructor, so managed code can only get the
		/// values Java defines.
		/// </summary>
		[global::Android.Runtime.Register ("com/miredex/util/AnalyticsTracker$Dimension", DoNotGenerateAcw=true)]
		public sealed class Dimension : global::Java.Lang.Enum {
			/// <summary>
			/// Each constant is a static property with no cached value. Every read fetches the Java
			/// enum field through JNI, and the Register name is the exact Java field name.
			/// </summary>
			[Register ("AdBlock")]
			public static Com.Miredex.Util.AnalyticsTracker.Dimension AdBlock {
				get {
					const string __id = "AdBlock.Lcom/miredex/util/AnalyticsTracker$Dimension;";

					// The _members used here is Dimension's own table, declared further down.
					// Inside the nested class it hides the outer AnalyticsTracker._members, so the
					// field is looked up on the enum class. Static initializers run before any
					// static member is used, so its later position does not matter.
					var __rm = _members.StaticFields.GetObjectValue (__id);
					// GetObject takes over the returned local reference. The null-forgiving
					// operator assumes the Java enum field is never null.
					return global::Java.Lang.Object.GetObject<Com.Miredex.Util.AnalyticsTracker.Dimension> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("AdCompanionType")]
			public static Com.Miredex.Util.AnalyticsTracker.Dimension AdCompanionType {
				get {
					const string __id = "AdCompanionType.Lcom/miredex/util/AnalyticsTracker$Dimension;";

					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Miredex.Util.AnalyticsTracker.Dimension> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("AdFormat")]
			public static Com.Miredex.Util.AnalyticsTracker.Dimension AdFormat {
				get {
					const string __id = "AdFormat.Lcom/miredex/util/AnalyticsTracker$Dimension;";

					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Miredex.Util.AnalyticsTracker.Dimension> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("AdParser")]
			public static Com.Miredex.Util.AnalyticsTracker.Dimension AdParser {
				get {
					const string __id = "AdParser.Lcom/miredex/util/AnalyticsTracker$Dimension;";

					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Miredex.Util.AnalyticsTracker.Dimension> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("AdSource")]
			public static Com.Miredex.Util.AnalyticsTracker.Dimension AdSource {
				get {
					const string __id = "AdSource.Lcom/miredex/util/AnalyticsTracker$Dimension;";

					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Miredex.Util.AnalyticsTracker.Dimension> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("AlternateContent")]
			public static Com.Miredex.Util.AnalyticsTracker.Dimension AlternateContent {
				get {
					const string __id = "AlternateContent.Lcom/miredex/util/AnalyticsTracker$Dimension;";

					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Miredex.Util.AnalyticsTracker.Dimension> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("AudioAdaptive")]
			public static Com.Miredex.Util.AnalyticsTracker.Dimension AudioAdaptive {
				get {
					const string __id = "AudioAdaptive.Lcom/miredex/util/AnalyticsTracker$Dimension;";

					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Miredex.Util.AnalyticsTracker.Dimension> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("Broadcaster")]
			public static Com.Miredex.Util.AnalyticsTracker.Dimension Broadcaster {
				get {
					const string __id = "Broadcaster.Lcom/miredex/util/AnalyticsTracker$Dimension;";

					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Miredex.Util.AnalyticsTracker.Dimension> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("GaId")]
			public static Com.Miredex.Util.AnalyticsTracker.Dimension GaId {
				get {
					const string __id = "GaId.Lcom/miredex/util/AnalyticsTracker$Dimension;";

					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Miredex.Util.AnalyticsTracker.Dimension> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// The C# name is Hls, but the Register value and the field id use the Java name "HLS".
			/// Only the Java spelling works with JNI lookups or ValueOf.
			/// </summary>
			[Register ("HLS")]
			public static Com.Miredex.Util.AnalyticsTracker.Dimension Hls {
				get {
					const string __id = "HLS.Lcom/miredex/util/AnalyticsTracker$Dimension;";

					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Miredex.Util.AnalyticsTracker.Dimension> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("MediaFormat")]
			public static Com.Miredex.Util.AnalyticsTracker.Dimension MediaFormat {
				get {
					const string __id = "MediaFormat.Lcom/miredex/util/AnalyticsTracker$Dimension;";

					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Miredex.Util.AnalyticsTracker.Dimension> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("MediaType")]
			public static Com.Miredex.Util.AnalyticsTracker.Dimension MediaType {
				get {
					const string __id = "MediaType.Lcom/miredex/util/AnalyticsTracker$Dimension;";

					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Miredex.Util.AnalyticsTracker.Dimension> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("Mount")]
			public static Com.Miredex.Util.AnalyticsTracker.Dimension Mount {
				get {
					const string __id = "Mount.Lcom/miredex/util/AnalyticsTracker$Dimension;";

					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Miredex.Util.AnalyticsTracker.Dimension> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Sbm is read from the Java field "SBM". As with Hls, the managed name differs in case
			/// from the Java constant.
			/// </summary>
			[Register ("SBM")]
			public static Com.Miredex.Util.AnalyticsTracker.Dimension Sbm {
				get {
					const string __id = "SBM.Lcom/miredex/util/AnalyticsTracker$Dimension;";

					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Miredex.Util.AnalyticsTracker.Dimension> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("Station")]
			public static Com.Miredex.Util.AnalyticsTracker.Dimension Station {
				get {
					const string __id = "Station.Lcom/miredex/util/AnalyticsTracker$Dimension;";

					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Miredex.Util.AnalyticsTracker.Dimension> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			[Register ("Tech")]
			public static Com.Miredex.Util.AnalyticsTracker.Dimension Tech {
				get {
					const string __id = "Tech.Lcom/miredex/util/AnalyticsTracker$Dimension;";

					var __rm = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<Com.Miredex.Util.AnalyticsTracker.Dimension> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}
			/// <summary>
			/// This is the enum's own lookup table, separate from the outer class's. The property
			/// getters, ValueOf and Values all resolve their ids against this class.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/miredex/util/AnalyticsTracker$Dimension", typeof (Dimension));

			/// <summary>
			/// This is the JNI handle of the enum class. It hides the outer
			/// AnalyticsTracker.class_ref within this nested type.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// The base class reaches the enum's lookup table through this override.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			/// <summary>
			/// This reports the enum's Java class for the base class's dispatch checks, as
			/// ThresholdClass does in the outer class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// This reports Dimension as the managed type matching the Java enum class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// The constructor is internal, so only the runtime and code in this assembly can wrap
			/// an existing enum instance.
			/// </summary>
			internal Dimension (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// This calls the Java enum's static valueOf, which matches the Java constant name
			/// exactly. For example, "HLS" gives the Hls value, but "Hls" is not a constant name,
			/// so the Java side throws and that surfaces as a managed exception.
			/// </summary>
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/miredex/util/AnalyticsTracker$Dimension;", "")]
			public static unsafe Com.Miredex.Util.AnalyticsTracker.Dimension ValueOf (string name)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/miredex/util/AnalyticsTracker$Dimension;";
				// The name is turned into a local reference for the call and is always deleted in
				// the finally block below.
				IntPtr native_name = global::Android.Runtime.JNIEnv.NewString (name);
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// The returned enum reference is handed to GetObject, which takes it over. The
					// result is then marked non-null, since valueOf either finds a constant or
					// throws.
					return global::Java.Lang.Object.GetObject<Com.Miredex.Util.AnalyticsTracker.Dimension> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				}
			}

			/// <summary>
			/// This returns the enum constants in the order Java's values reports them, converted
			/// to a managed array.
			/// </summary>
			[global::Android.Runtime.Register ("values", "()[Lcom/miredex/util/AnalyticsTracker$Dimension;", "")]
			public static unsafe Com.Miredex.Util.AnalyticsTracker.Dimension?[]? Values ()
			{
				const string __id = "values.()[Lcom/miredex/util/AnalyticsTracker$Dimension;";
				// Values takes no arguments, so the argument pointer is null. The result is a
				// local reference to a Java array.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// GetArray takes over the array's local reference and turns each Java element into
				// a Dimension wrapper. The result is typed as nullable because the conversion can
				// yield null.
				return (AnalyticsTracker.Dimension?[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (AnalyticsTracker.Dimension));
			}
		}
	}
}
