/*
 * Exposes an abstract Java RTP packet provider to .NET code through JNI, in both directions.
 * Managed calls on the public members go through the shared _members cache into the Java methods
 * and fields, named by "name.signature" strings. Java calls into methods that a managed subclass
 * overrides arrive at the static n_ callbacks, which look up the managed peer and call the virtual
 * member. The Get...Handler methods build and cache those callbacks lazily. Listener callbacks
 * reach .NET through a Java-backed implementor that raises the ProviderError and
 * ProviderSdpConfigReady events, and the provider installs that implementor through
 * SetStateChangedListener.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Com.Miredex.Net.Streaming.Proxy.Decoder;
using Java.Interop;
using Java.Lang;

namespace Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']"
	[global::Android.Runtime.Register ("com/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider", DoNotGenerateAcw=true)]
	public abstract class RtpPacketProvider : global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.DataProvider {
		/// <summary>
		/// Holds the JNI class reference and caches method and field IDs for this Java class. The
		/// wrappers below look members up through it by strings of the form "name.signature", for
		/// example "getRtpTimestamp.(I)I". A string that does not match the Java class fails at
		/// call time, not at build time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider", typeof (RtpPacketProvider));

		/// <summary>
		/// The `new` hides the base class's class_ref with this Java class. The handle belongs to
		/// _members, so callers must not delete it.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lets the base Java.Lang.Object machinery use this class's member cache instead of the
		/// base class's.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The runtime compares an instance's type with this class and ThresholdType. A plain
		/// wrapper then gets a virtual Java call. A managed subclass that calls a base member
		/// reaches the Java implementation without looping back into its own override.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed side of the same check: instances whose runtime type differs from this one are
		/// treated as managed subclasses.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this when it wraps a Java object that already exists. The transfer
		/// argument says whether the new wrapper takes over the incoming reference or leaves it
		/// with the caller.
		/// </summary>
		protected RtpPacketProvider (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/constructor[@name='RtpPacketProvider' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe RtpPacketProvider () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a peer was already attached, for example when the runtime
			// builds this object for a Java instance that already exists. Creating a second Java
			// object would orphan the first.
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() makes the runtime create the Java class that backs the concrete
			// managed subclass, which matters because this class is abstract on both sides.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle is set between allocation and the Java constructor call, so any callback
			// made while the Java constructor runs can already be mapped back to this managed
			// object.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Holds the JNI callback delegate for this member once it is created, so the same instance
		/// is reused and stays referenced while Java can call it.
		/// </summary>
		static Delegate cb_getFirstPacketSequenceNumber;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on FirstPacketSequenceNumber. The runtime calls it when
		/// it registers native methods for a managed subclass, and the delegate is built only on
		/// the first request.
		/// </summary>
		static Delegate GetGetFirstPacketSequenceNumberHandler ()
		{
			if (cb_getFirstPacketSequenceNumber == null)
				cb_getFirstPacketSequenceNumber = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_S) n_GetFirstPacketSequenceNumber);
			return cb_getFirstPacketSequenceNumber;
		}

		/// <summary>
		/// Java-to-managed entry point. It resolves the managed wrapper for the Java `this` without
		/// taking ownership of the JNI-owned reference, then reads the virtual property so a
		/// subclass override takes effect.
		/// </summary>
		static short n_GetFirstPacketSequenceNumber (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<RtpPacketProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.FirstPacketSequenceNumber;
		}
#pragma warning restore 0169

		/// <summary>
		/// Signed 16-bit like Java's short. Values above 32767 come back negative: a stored 40000
		/// reads as -25536, and casting that to ushort gives 40000 again.
		/// </summary>
		public virtual unsafe short FirstPacketSequenceNumber {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/method[@name='getFirstPacketSequenceNumber' and count(parameter)=0]"
			[Register ("getFirstPacketSequenceNumber", "()S", "GetGetFirstPacketSequenceNumberHandler")]
			get {
				// No arguments, so null is passed for the argument block. The return value comes
				// back as a signed 16-bit value.
				return _members.InstanceMethods.InvokeVirtualInt16Method ("getFirstPacketSequenceNumber.()S", this, null);
			}
		}

		/// <summary>
		/// Callback cache for getFirstPacketTimestamp, filled on the first request in the handler
		/// below.
		/// </summary>
		static Delegate cb_getFirstPacketTimestamp;
#pragma warning disable 0169
		static Delegate GetGetFirstPacketTimestampHandler ()
		{
			if (cb_getFirstPacketTimestamp == null)
				cb_getFirstPacketTimestamp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetFirstPacketTimestamp);
			return cb_getFirstPacketTimestamp;
		}

		/// <summary>
		/// Java-side calls to getFirstPacketTimestamp on a managed subclass land here and return
		/// the managed property value unchanged.
		/// </summary>
		static int n_GetFirstPacketTimestamp (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<RtpPacketProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.FirstPacketTimestamp;
		}
#pragma warning restore 0169

		/// <summary>
		/// Signed 32-bit like Java's int. A value past int.MaxValue shows up negative here, and
		/// casting it to uint restores the unsigned reading.
		/// </summary>
		public virtual unsafe int FirstPacketTimestamp {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/method[@name='getFirstPacketTimestamp' and count(parameter)=0]"
			[Register ("getFirstPacketTimestamp", "()I", "GetGetFirstPacketTimestampHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getFirstPacketTimestamp.()I", this, null);
			}
		}

		/// <summary>
		/// Callback cache for isSdpConfigReady.
		/// </summary>
		static Delegate cb_isSdpConfigReady;
#pragma warning disable 0169
		static Delegate GetIsSdpConfigReadyHandler ()
		{
			if (cb_isSdpConfigReady == null)
				cb_isSdpConfigReady = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_IsSdpConfigReady);
			return cb_isSdpConfigReady;
		}

		/// <summary>
		/// Routes Java calls to isSdpConfigReady into the managed property so an override decides
		/// the answer.
		/// </summary>
		static bool n_IsSdpConfigReady (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<RtpPacketProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsSdpConfigReady;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads the Java-side readiness flag by calling isSdpConfigReady on each access. The
		/// result is never cached in managed code.
		/// </summary>
		public virtual unsafe bool IsSdpConfigReady {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/method[@name='isSdpConfigReady' and count(parameter)=0]"
			[Register ("isSdpConfigReady", "()Z", "GetIsSdpConfigReadyHandler")]
			get {
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isSdpConfigReady.()Z", this, null);
			}
		}

		/// <summary>
		/// Callback cache for getProfileSpecificSdpConfig, the only abstract getter in this class.
		/// </summary>
		static Delegate cb_getProfileSpecificSdpConfig;
#pragma warning disable 0169
		static Delegate GetGetProfileSpecificSdpConfigHandler ()
		{
			if (cb_getProfileSpecificSdpConfig == null)
				cb_getProfileSpecificSdpConfig = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetProfileSpecificSdpConfig);
			return cb_getProfileSpecificSdpConfig;
		}

		/// <summary>
		/// Java has to receive a Java string, so the managed result is copied into a new Java
		/// string reference that goes back as the return value.
		/// </summary>
		static IntPtr n_GetProfileSpecificSdpConfig (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<RtpPacketProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ProfileSpecificSdpConfig);
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract, so every managed subclass has to supply it. Java calls to
		/// getProfileSpecificSdpConfig reach it only through n_GetProfileSpecificSdpConfig.
		/// </summary>
		public abstract string ProfileSpecificSdpConfig {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/method[@name='getProfileSpecificSdpConfig' and count(parameter)=0]"
			[Register ("getProfileSpecificSdpConfig", "()Ljava/lang/String;", "GetGetProfileSpecificSdpConfigHandler")]
			get;
		}

		/// <summary>
		/// Callback cache for createEmptyPacket.
		/// </summary>
		static Delegate cb_createEmptyPacket;
#pragma warning disable 0169
		static Delegate GetCreateEmptyPacketHandler ()
		{
			if (cb_createEmptyPacket == null)
				cb_createEmptyPacket = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CreateEmptyPacket);
			return cb_createEmptyPacket;
		}

		/// <summary>
		/// A managed override's IPacket is handed back to Java as a new local reference.
		/// </summary>
		static IntPtr n_CreateEmptyPacket (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<RtpPacketProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java its own local reference to the returned packet, so the
			// managed wrapper keeps its own handle.
			return JNIEnv.ToLocalJniHandle (__this.CreateEmptyPacket ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/method[@name='createEmptyPacket' and count(parameter)=0]"
		[Register ("createEmptyPacket", "()Lcom/miredex/net/streaming/proxy/dataprovider/Packet;", "GetCreateEmptyPacketHandler")]
		public override unsafe global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.IPacket CreateEmptyPacket ()
		{
			// The wrapper takes over the local reference returned by the Java call
			// (TransferLocalRef), so no explicit delete is needed. The Java Packet is exposed as
			// the IPacket interface.
			return global::Java.Lang.Object.GetObject<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.IPacket> (_members.InstanceMethods.InvokeVirtualObjectMethod ("createEmptyPacket.()Lcom/miredex/net/streaming/proxy/dataprovider/Packet;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Callback cache for createPayload with the ([BI[BI)V signature.
		/// </summary>
		static Delegate cb_createPayload_arrayBIarrayBI;
#pragma warning disable 0169
		static Delegate GetCreatePayload_arrayBIarrayBIHandler ()
		{
			if (cb_createPayload_arrayBIarrayBI == null)
				cb_createPayload_arrayBIarrayBI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLILI_V) n_CreatePayload_arrayBIarrayBI);
			return cb_createPayload_arrayBIarrayBI;
		}

		/// <summary>
		/// Both Java byte arrays are copied into fresh managed arrays before the override runs. The
		/// override therefore works on copies, and the copy-back below is what makes its writes
		/// visible to Java.
		/// </summary>
		static void n_CreatePayload_arrayBIarrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2, int p3)
		{
			var __this = global::Java.Lang.Object.GetObject<RtpPacketProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer is used because the Java array references belong to the JNI call
			// frame. Only the elements are copied.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			byte[] p2 = (byte[]) JNIEnv.GetArray (native_p2, JniHandleOwnership.DoNotTransfer, typeof (byte));
			// The int arguments are passed through unchanged next to their arrays.
			__this.CreatePayload (p0, p1, p2, p3);
			// Without this copy-back, bytes the override wrote into p0 or p2 would stay in the
			// managed copies and the Java caller would never see them. Null arrays have nothing to
			// copy.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			if (p2 != null)
				JNIEnv.CopyArray (p2, native_p2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/method[@name='createPayload' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='byte[]'] and parameter[4][@type='int']]"
		[Register ("createPayload", "([BI[BI)V", "GetCreatePayload_arrayBIarrayBIHandler")]
		public abstract void CreatePayload (byte[] p0, int p1, byte[] p2, int p3);

		/// <summary>
		/// Callback cache for getPayloadSize.
		/// </summary>
		static Delegate cb_getPayloadSize_I;
#pragma warning disable 0169
		static Delegate GetGetPayloadSize_IHandler ()
		{
			if (cb_getPayloadSize_I == null)
				cb_getPayloadSize_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_I) n_GetPayloadSize_I);
			return cb_getPayloadSize_I;
		}

		/// <summary>
		/// Routes Java calls to getPayloadSize into the abstract managed method, passing p0 through
		/// and returning the result unchanged.
		/// </summary>
		static int n_GetPayloadSize_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<RtpPacketProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetPayloadSize (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/method[@name='getPayloadSize' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getPayloadSize", "(I)I", "GetGetPayloadSize_IHandler")]
		public abstract int GetPayloadSize (int p0);

		/// <summary>
		/// Callback cache for getRtpTimestamp.
		/// </summary>
		static Delegate cb_getRtpTimestamp_I;
#pragma warning disable 0169
		static Delegate GetGetRtpTimestamp_IHandler ()
		{
			if (cb_getRtpTimestamp_I == null)
				cb_getRtpTimestamp_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_I) n_GetRtpTimestamp_I);
			return cb_getRtpTimestamp_I;
		}

		/// <summary>
		/// Java calls to getRtpTimestamp reach the virtual managed method here, so a subclass can
		/// replace the conversion.
		/// </summary>
		static int n_GetRtpTimestamp_I (IntPtr jnienv, IntPtr native__this, int timestampMS)
		{
			var __this = global::Java.Lang.Object.GetObject<RtpPacketProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetRtpTimestamp (timestampMS);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/method[@name='getRtpTimestamp' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getRtpTimestamp", "(I)I", "GetGetRtpTimestamp_IHandler")]
		public virtual unsafe int GetRtpTimestamp (int timestampMS)
		{
			// The cache key joins the Java method name and its JNI signature with a dot: one int
			// in, one int out.
			const string __id = "getRtpTimestamp.(I)I";
			// The argument block sits on the stack because it is needed only for the length of
			// this call.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (timestampMS);
			// The result is a signed 32-bit int with no range adjustment. For example, a
			// conversion result above int.MaxValue reads as negative here.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
		}

		/// <summary>
		/// Callback cache for getSdpConfig(String).
		/// </summary>
		static Delegate cb_getSdpConfig_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetSdpConfig_Ljava_lang_String_Handler ()
		{
			if (cb_getSdpConfig_Ljava_lang_String_ == null)
				cb_getSdpConfig_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_GetSdpConfig_Ljava_lang_String_);
			return cb_getSdpConfig_Ljava_lang_String_;
		}

		/// <summary>
		/// Java string in, Java string out. A managed override sees an ordinary .NET string for
		/// absControlUrl.
		/// </summary>
		static IntPtr n_GetSdpConfig_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_absControlUrl)
		{
			var __this = global::Java.Lang.Object.GetObject<RtpPacketProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming Java string is copied into a managed string. Its reference still
			// belongs to the JNI frame, hence DoNotTransfer.
			string absControlUrl = JNIEnv.GetString (native_absControlUrl, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GetSdpConfig (absControlUrl));
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/method[@name='getSdpConfig' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getSdpConfig", "(Ljava/lang/String;)Ljava/lang/String;", "GetGetSdpConfig_Ljava_lang_String_Handler")]
		public virtual unsafe string GetSdpConfig (string absControlUrl)
		{
			// Creates a Java local reference for the argument. The finally block below deletes it
			// even when the Java method throws, which surfaces as a managed exception.
			IntPtr native_absControlUrl = JNIEnv.NewString (absControlUrl);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_absControlUrl);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getSdpConfig.(Ljava/lang/String;)Ljava/lang/String;", this, __args);
				// GetString takes over the returned reference and releases it after copying the
				// text.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_absControlUrl);
			}
		}

		/// <summary>
		/// Callback cache for notifyListenerError.
		/// </summary>
		static Delegate cb_notifyListenerError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_;
#pragma warning disable 0169
		static Delegate GetNotifyListenerError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_Handler ()
		{
			if (cb_notifyListenerError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_ == null)
				cb_notifyListenerError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_NotifyListenerError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_);
			return cb_notifyListenerError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_;
		}

		/// <summary>
		/// Java calls to notifyListenerError reach the virtual managed method here with the
		/// ErrorDetail enum value already wrapped.
		/// </summary>
		static void n_NotifyListenerError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_ (IntPtr jnienv, IntPtr native__this, IntPtr native_errorDetail)
		{
			var __this = global::Java.Lang.Object.GetObject<RtpPacketProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The enum constant is wrapped without taking ownership of the caller's reference.
			var errorDetail = global::Java.Lang.Object.GetObject<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail> (native_errorDetail, JniHandleOwnership.DoNotTransfer);
			__this.NotifyListenerError (errorDetail);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/method[@name='notifyListenerError' and count(parameter)=1 and parameter[1][@type='com.miredex.net.streaming.proxy.dataprovider.rtp.RtpPacketProvider.StateChangedListener.ErrorDetail']]"
		[Register ("notifyListenerError", "(Lcom/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener$ErrorDetail;)V", "GetNotifyListenerError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_Handler")]
		public virtual unsafe void NotifyListenerError (global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail errorDetail)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null errorDetail is sent as a JNI null (IntPtr.Zero) rather than a handle.
				__args [0] = new JniArgumentValue (errorDetail == null ? IntPtr.Zero : ((global::Java.Lang.Object) errorDetail).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("notifyListenerError.(Lcom/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener$ErrorDetail;)V", this, __args);
			} finally {
				// Keeps the managed wrapper reachable until the Java call returns, so a collection
				// during the call cannot release the handle that was passed.
				GC.KeepAlive (errorDetail);
			}
		}

		/// <summary>
		/// Callback cache for notifyListenerSdpConfigReady.
		/// </summary>
		static Delegate cb_notifyListenerSdpConfigReady;
#pragma warning disable 0169
		static Delegate GetNotifyListenerSdpConfigReadyHandler ()
		{
			if (cb_notifyListenerSdpConfigReady == null)
				cb_notifyListenerSdpConfigReady = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_NotifyListenerSdpConfigReady);
			return cb_notifyListenerSdpConfigReady;
		}

		/// <summary>
		/// Routes Java calls to notifyListenerSdpConfigReady into the managed virtual method so a
		/// subclass can intercept it.
		/// </summary>
		static void n_NotifyListenerSdpConfigReady (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<RtpPacketProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.NotifyListenerSdpConfigReady ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/method[@name='notifyListenerSdpConfigReady' and count(parameter)=0]"
		[Register ("notifyListenerSdpConfigReady", "()V", "GetNotifyListenerSdpConfigReadyHandler")]
		public virtual unsafe void NotifyListenerSdpConfigReady ()
		{
			// No arguments, so null replaces an argument block.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("notifyListenerSdpConfigReady.()V", this, null);
		}

		/// <summary>
		/// Callback cache for onAudioConfigDecoded.
		/// </summary>
		static Delegate cb_onAudioConfigDecoded_Lcom_miredex_net_streaming_proxy_decoder_AudioConfig_;
#pragma warning disable 0169
		static Delegate GetOnAudioConfigDecoded_Lcom_miredex_net_streaming_proxy_decoder_AudioConfig_Handler ()
		{
			if (cb_onAudioConfigDecoded_Lcom_miredex_net_streaming_proxy_decoder_AudioConfig_ == null)
				cb_onAudioConfigDecoded_Lcom_miredex_net_streaming_proxy_decoder_AudioConfig_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAudioConfigDecoded_Lcom_miredex_net_streaming_proxy_decoder_AudioConfig_);
			return cb_onAudioConfigDecoded_Lcom_miredex_net_streaming_proxy_decoder_AudioConfig_;
		}

		/// <summary>
		/// Java calls arrive here with a Java AudioConfig, which is wrapped and passed to the
		/// managed override.
		/// </summary>
		static void n_OnAudioConfigDecoded_Lcom_miredex_net_streaming_proxy_decoder_AudioConfig_ (IntPtr jnienv, IntPtr native__this, IntPtr native_audioConfig)
		{
			var __this = global::Java.Lang.Object.GetObject<RtpPacketProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var audioConfig = global::Java.Lang.Object.GetObject<global::Com.Miredex.Net.Streaming.Proxy.Decoder.AudioConfig> (native_audioConfig, JniHandleOwnership.DoNotTransfer);
			__this.OnAudioConfigDecoded (audioConfig);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/method[@name='onAudioConfigDecoded' and count(parameter)=1 and parameter[1][@type='com.miredex.net.streaming.proxy.decoder.AudioConfig']]"
		[Register ("onAudioConfigDecoded", "(Lcom/miredex/net/streaming/proxy/decoder/AudioConfig;)V", "GetOnAudioConfigDecoded_Lcom_miredex_net_streaming_proxy_decoder_AudioConfig_Handler")]
		public override unsafe void OnAudioConfigDecoded (global::Com.Miredex.Net.Streaming.Proxy.Decoder.AudioConfig audioConfig)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null audioConfig goes to Java as a JNI null.
				__args [0] = new JniArgumentValue (audioConfig == null ? IntPtr.Zero : ((global::Java.Lang.Object) audioConfig).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onAudioConfigDecoded.(Lcom/miredex/net/streaming/proxy/decoder/AudioConfig;)V", this, __args);
			} finally {
				// Same reachability guard as NotifyListenerError: the wrapper has to outlive the
				// call that uses its handle.
				GC.KeepAlive (audioConfig);
			}
		}

		/// <summary>
		/// Callback cache for onAudioDataDecoded.
		/// </summary>
		static Delegate cb_onAudioDataDecoded_arrayBII;
#pragma warning disable 0169
		static Delegate GetOnAudioDataDecoded_arrayBIIHandler ()
		{
			if (cb_onAudioDataDecoded_arrayBII == null)
				cb_onAudioDataDecoded_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_V) n_OnAudioDataDecoded_arrayBII);
			return cb_onAudioDataDecoded_arrayBII;
		}

		/// <summary>
		/// Java calls arrive with a Java byte array. It is copied into a managed array for the
		/// override, and the copy-back below carries any changes back to Java.
		/// </summary>
		static void n_OnAudioDataDecoded_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_audioData, int audioDataLength, int timestamp)
		{
			var __this = global::Java.Lang.Object.GetObject<RtpPacketProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] audioData = (byte[]) JNIEnv.GetArray (native_audioData, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.OnAudioDataDecoded (audioData, audioDataLength, timestamp);
			// Copy-back so in-place changes made by the managed override reach the Java array. A
			// null array is skipped.
			if (audioData != null)
				JNIEnv.CopyArray (audioData, native_audioData);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/method[@name='onAudioDataDecoded' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("onAudioDataDecoded", "([BII)V", "GetOnAudioDataDecoded_arrayBIIHandler")]
		public override unsafe void OnAudioDataDecoded (byte[] audioData, int audioDataLength, int timestamp)
		{
			// Copies the managed bytes into a new Java array because Java cannot read managed
			// memory directly. Every call costs one full copy in each direction.
			IntPtr native_audioData = JNIEnv.NewArray (audioData);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_audioData);
				__args [1] = new JniArgumentValue (audioDataLength);
				__args [2] = new JniArgumentValue (timestamp);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onAudioDataDecoded.([BII)V", this, __args);
			} finally {
				if (audioData != null) {
					// Copies the Java array back into the caller's array, so edits made on the
					// Java side are visible after the call. The local reference is deleted only
					// after that copy.
					JNIEnv.CopyArray (native_audioData, audioData);
					JNIEnv.DeleteLocalRef (native_audioData);
				}
				// Keeps the caller's array reachable until the copy-back has finished.
				GC.KeepAlive (audioData);
			}
		}

		/// <summary>
		/// Callback cache for setStateChangedListener.
		/// </summary>
		static Delegate cb_setStateChangedListener_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_;
#pragma warning disable 0169
		static Delegate GetSetStateChangedListener_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_Handler ()
		{
			if (cb_setStateChangedListener_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ == null)
				cb_setStateChangedListener_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetStateChangedListener_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_);
			return cb_setStateChangedListener_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_;
		}

		/// <summary>
		/// Java calls to setStateChangedListener reach the managed virtual method here with the
		/// listener already wrapped as IStateChangedListener.
		/// </summary>
		static void n_SetStateChangedListener_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_stateChangedListener)
		{
			var __this = global::Java.Lang.Object.GetObject<RtpPacketProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var stateChangedListener = global::Java.Lang.Object.GetObject<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListener> (native_stateChangedListener, JniHandleOwnership.DoNotTransfer);
			__this.SetStateChangedListener (stateChangedListener);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/method[@name='setStateChangedListener' and count(parameter)=1 and parameter[1][@type='com.miredex.net.streaming.proxy.dataprovider.rtp.RtpPacketProvider.StateChangedListener']]"
		[Register ("setStateChangedListener", "(Lcom/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener;)V", "GetSetStateChangedListener_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_Handler")]
		public virtual unsafe void SetStateChangedListener (global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListener stateChangedListener)
		{
			// The ProviderError and ProviderSdpConfigReady events install their implementor
			// through this same method, and removing their last handler calls it with null. A
			// direct call and those events therefore go through one setter.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener goes to Java as a JNI null.
				__args [0] = new JniArgumentValue (stateChangedListener == null ? IntPtr.Zero : ((global::Java.Lang.Object) stateChangedListener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setStateChangedListener.(Lcom/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener;)V", this, __args);
			} finally {
				// Keeps the listener wrapper reachable until Java has received its handle.
				GC.KeepAlive (stateChangedListener);
			}
		}

		/// <summary>
		/// Callback cache for stopBlockingUntilAudioConfigReady.
		/// </summary>
		static Delegate cb_stopBlockingUntilAudioConfigReady;
#pragma warning disable 0169
		static Delegate GetStopBlockingUntilAudioConfigReadyHandler ()
		{
			if (cb_stopBlockingUntilAudioConfigReady == null)
				cb_stopBlockingUntilAudioConfigReady = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_StopBlockingUntilAudioConfigReady);
			return cb_stopBlockingUntilAudioConfigReady;
		}

		/// <summary>
		/// Java calls to stopBlockingUntilAudioConfigReady reach the managed virtual method here.
		/// </summary>
		static void n_StopBlockingUntilAudioConfigReady (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<RtpPacketProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopBlockingUntilAudioConfigReady ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/method[@name='stopBlockingUntilAudioConfigReady' and count(parameter)=0]"
		[Register ("stopBlockingUntilAudioConfigReady", "()V", "GetStopBlockingUntilAudioConfigReadyHandler")]
		public virtual unsafe void StopBlockingUntilAudioConfigReady ()
		{
			// Plain void call with no arguments.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("stopBlockingUntilAudioConfigReady.()V", this, null);
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/field[@name='CRLF']"
		[Register ("CRLF")]
		public const string Crlf = (string) "\r\n";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/field[@name='LOCALHOST']"
		[Register ("LOCALHOST")]
		public const string Localhost = (string) "127.0.0.1";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/field[@name='a']"
		[Register ("a")]
		public bool A {
			get {
				// Reads the Java instance field "a" of type boolean (signature Z) directly over
				// JNI. No Java method runs.
				return _members.InstanceFields.GetBooleanValue ("a.Z", this);
			}
			set {
				// Writes the Java field directly, so no Java-side logic around the field runs on
				// assignment.
				_members.InstanceFields.SetValue ("a.Z", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/field[@name='b']"
		[Register ("b")]
		public global::Java.Lang.Object B {
			get {
				// Reads the field "a.Z"'s neighbour "b" as java.lang.Object. The wrapper takes
				// over the local reference the read returns.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (_members.InstanceFields.GetObjectValue ("b.Ljava/lang/Object;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The local reference exists only to pass the value. The Java field keeps its own
				// reference after SetValue, so deleting the local one in finally is correct.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value); 
				try {
					_members.InstanceFields.SetValue ("b.Ljava/lang/Object;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/field[@name='c']"
		[Register ("c")]
		public bool C {
			get {
				// Direct read of the Java boolean field "c".
				return _members.InstanceFields.GetBooleanValue ("c.Z", this);
			}
			set {
				// Direct write of the Java boolean field "c". No Java code runs.
				_members.InstanceFields.SetValue ("c.Z", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/field[@name='d']"
		[Register ("d")]
		public global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListener D {
			get {
				// Reads the Java field "d", whose declared type is the StateChangedListener
				// interface. The result is wrapped as IStateChangedListener, and an object that
				// does not implement it fails validation in the invoker.
				return global::Java.Lang.Object.GetObject<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListener> (_members.InstanceFields.GetObjectValue ("d.Lcom/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Assigning here writes the Java field directly and does not go through
				// setStateChangedListener.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value); 
				try {
					_members.InstanceFields.SetValue ("d.Lcom/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/field[@name='mAudioConfig']"
		[Register ("mAudioConfig")]
		public global::Com.Miredex.Net.Streaming.Proxy.Decoder.AudioConfig MAudioConfig {
			get {
				// Direct read of the Java AudioConfig field mAudioConfig. Each call returns a
				// wrapper for whatever the field holds at that moment.
				return global::Java.Lang.Object.GetObject<global::Com.Miredex.Net.Streaming.Proxy.Decoder.AudioConfig> (_members.InstanceFields.GetObjectValue ("mAudioConfig.Lcom/miredex/net/streaming/proxy/decoder/AudioConfig;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Writes mAudioConfig directly. The temporary local reference is released in
				// finally once the field holds its own reference.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value); 
				try {
					_members.InstanceFields.SetValue ("mAudioConfig.Lcom/miredex/net/streaming/proxy/decoder/AudioConfig;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/field[@name='mNextPacketSequenceNumber']"
		[Register ("mNextPacketSequenceNumber")]
		public short MNextPacketSequenceNumber {
			get {
				// Direct read of the signed 16-bit Java field. Values above 32767 appear negative,
				// for example 40000 reads as -25536.
				return _members.InstanceFields.GetInt16Value ("mNextPacketSequenceNumber.S", this);
			}
			set {
				// Writes the field directly. A value of -1 stores the bit pattern that an unsigned
				// reading would see as 65535.
				_members.InstanceFields.SetValue ("mNextPacketSequenceNumber.S", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/field[@name='TAG']"
		[Register ("TAG")]
		public string Tag {
			get {
				// TAG is read as an instance field through InstanceFields. The Java string is
				// copied into a managed string and its local reference is released.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("TAG.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The value is converted into a new Java string, stored in the field, and the
				// temporary local reference is deleted afterwards.
				IntPtr native_value = JNIEnv.NewString (value); 
				try {
					_members.InstanceFields.SetValue ("TAG.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
		// Metadata.xml XPath class reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/class[@name='ErrorDetail']"
		[global::Android.Runtime.Register ("com/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener$ErrorDetail", DoNotGenerateAcw=true)]
		public sealed class StateChangedListenerErrorDetail : global::Java.Lang.Enum {
			/// <summary>
			/// Member cache for the nested Java enum class, kept separate from the outer class's
			/// cache.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener$ErrorDetail", typeof (StateChangedListenerErrorDetail));

			/// <summary>
			/// JNI class handle of the enum, owned by _members.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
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

			/// <summary>
			/// Used by the runtime to wrap constants that already exist. It is internal, so managed
			/// code outside this assembly cannot attach arbitrary handles.
			/// </summary>
			internal StateChangedListenerErrorDetail (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/class[@name='ErrorDetail']/constructor[@name='RtpPacketProvider.StateChangedListener.ErrorDetail' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
			[Register (".ctor", "(Ljava/lang/String;I)V", "")]
			public unsafe StateChangedListenerErrorDetail (string p0, int p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creating a Java object when a peer is already attached.
				if (Handle != IntPtr.Zero)
					return;

				// p0 becomes a Java string that has to stay alive through both construction steps,
				// so it is deleted only in finally.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (native_p0);
					__args [1] = new JniArgumentValue (p1);
					// Allocation and the Java constructor call are split around SetHandle, so this
					// object has its handle before the constructor runs.
					var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;I)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;I)V", this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/class[@name='ErrorDetail']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener$ErrorDetail;", "")]
			public static unsafe global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail ValueOf (string name)
			{
				// Looks up a constant by its name through the enum's static valueOf. Java's
				// Enum.valueOf throws for a name that is not declared, and that surfaces here as
				// an exception.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener$ErrorDetail;", __args);
					// The wrapper takes over the returned reference.
					return global::Java.Lang.Object.GetObject<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/class[@name='ErrorDetail']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener$ErrorDetail;", "")]
			public static unsafe global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail[] Values ()
			{
				// Java's values() returns a fresh array, and GetArray copies it into a managed
				// array, so changing the result does not affect the enum.
				return (global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener$ErrorDetail;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail));
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/class[@name='ErrorDetail']/field[@name='a']"
			[Register ("a")]
			public static global::System.Collections.Generic.IList<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail> A {
				get {
					// Reads the static field "a", whose type is an array of this enum, and exposes
					// it as an IList through JavaArray.
					return global::Android.Runtime.JavaArray<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail>.FromJniHandle (_members.StaticFields.GetObjectValue ("a.[Lcom/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener$ErrorDetail;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/class[@name='ErrorDetail']/field[@name='UNKNOWN']"
			[Register ("UNKNOWN")]
			public static global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail Unknown {
				get {
					// Fetches the UNKNOWN constant from its static field over JNI on every access.
					return global::Java.Lang.Object.GetObject<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail> (_members.StaticFields.GetObjectValue ("UNKNOWN.Lcom/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener$ErrorDetail;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/class[@name='RtpPacketProvider']/class[@name='ErrorDetail']/field[@name='WRONG_MEDIA_TYPE']"
			[Register ("WRONG_MEDIA_TYPE")]
			public static global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail WrongMediaType {
				get {
					// Fetches the WRONG_MEDIA_TYPE constant over JNI on every access. Callers in
					// tight loops can keep the result.
					return global::Java.Lang.Object.GetObject<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail> (_members.StaticFields.GetObjectValue ("WRONG_MEDIA_TYPE.Lcom/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener$ErrorDetail;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}
		}
		
		// Metadata.xml XPath interface reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/interface[@name='RtpPacketProvider.StateChangedListener']"
		[Register ("com/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener", "", "Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider/IStateChangedListenerInvoker")]
		public interface IStateChangedListener : global::Android.Runtime.IJavaObject {
			
			// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/interface[@name='RtpPacketProvider.StateChangedListener']/method[@name='onProviderError' and count(parameter)=1 and parameter[1][@type='com.miredex.net.streaming.proxy.dataprovider.rtp.RtpPacketProvider.StateChangedListener.ErrorDetail']]"
			[Register ("onProviderError", "(Lcom/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener$ErrorDetail;)V", "GetOnProviderError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_Handler:Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider/IStateChangedListenerInvoker, SeldaNix.Android")]
			void OnProviderError (global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail p0);
			
			// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider.rtp']/interface[@name='RtpPacketProvider.StateChangedListener']/method[@name='onProviderSdpConfigReady' and count(parameter)=0]"
			[Register ("onProviderSdpConfigReady", "()V", "GetOnProviderSdpConfigReadyHandler:Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider/IStateChangedListenerInvoker, SeldaNix.Android")]
			void OnProviderSdpConfigReady ();
			
		}
		
		/// <summary>
		/// Managed wrapper for a Java object that implements StateChangedListener but has no
		/// managed peer. The interface's Register attribute names this type, and GetObject uses it
		/// to expose such objects as IStateChangedListener.
		/// </summary>
		[global::Android.Runtime.Register ("com/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener", DoNotGenerateAcw=true)]
		internal class IStateChangedListenerInvoker : global::Java.Lang.Object, IStateChangedListener {
			
			/// <summary>
			/// Member cache keyed to the listener interface rather than to any implementing class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener", typeof (IStateChangedListenerInvoker));
			
			/// <summary>
			/// JNI class of the listener interface. Validate uses it for the instance check.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
			
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			
			/// <summary>
			/// Returns the object's concrete class (the instance field class_ref), not the
			/// interface.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}
			
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}
			
			/// <summary>
			/// Global reference to the wrapped object's concrete class. The constructor creates it
			/// and Dispose releases it, and the method IDs below are looked up on it.
			/// </summary>
			IntPtr class_ref;
			
			public static global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListener> (handle, transfer);
			}
			
			/// <summary>
			/// Runs before the base constructor stores the handle. A Java object that does not
			/// implement StateChangedListener is rejected with InvalidCastException, and the
			/// message names the actual Java class.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.miredex.net.streaming.proxy.dataprovider.rtp.RtpPacketProvider.StateChangedListener"));
				return handle;
			}
			
			/// <summary>
			/// Releases the global class reference. Setting it to zero afterwards makes a second
			/// Dispose skip the delete instead of freeing the same reference twice.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}
			
			/// <summary>
			/// Validate runs first, inside the base call, so the class lookups below happen only
			/// for compatible objects.
			/// </summary>
			public IStateChangedListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that is valid only in the current JNI
				// frame. It is promoted to a global reference so later calls can use it, and the
				// local one is freed.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}
			
			static Delegate cb_onProviderError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_;
#pragma warning disable 0169
			static Delegate GetOnProviderError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_Handler ()
			{
				if (cb_onProviderError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_ == null)
					cb_onProviderError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnProviderError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_);
				return cb_onProviderError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_;
			}
			
			/// <summary>
			/// Entry point when Java calls onProviderError on a listener with a managed peer. It
			/// wraps the enum argument and calls the managed implementation.
			/// </summary>
			static void n_OnProviderError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListener __this = global::Java.Lang.Object.GetObject<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail p0 = global::Java.Lang.Object.GetObject<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.OnProviderError (p0);
			}
#pragma warning restore 0169
			
			/// <summary>
			/// Method ID cached per invoker instance, looked up on the first call and reused
			/// afterwards.
			/// </summary>
			IntPtr id_onProviderError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_;
			public unsafe void OnProviderError (global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail p0)
			{
				// The lookup uses the concrete class, so the ID belongs to the object's actual
				// implementation class.
				if (id_onProviderError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_ == IntPtr.Zero)
					id_onProviderError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_ = JNIEnv.GetMethodID (class_ref, "onProviderError", "(Lcom/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener$ErrorDetail;)V");
				JValue* __args = stackalloc JValue [1];
				// A null p0 becomes a JNI null argument.
				__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// A virtual JNI call, so the Java object's own implementation runs.
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onProviderError_Lcom_miredex_net_streaming_proxy_dataprovider_rtp_RtpPacketProvider_StateChangedListener_ErrorDetail_, __args);
			}
			
			/// <summary>
			/// Callback cache for onProviderSdpConfigReady.
			/// </summary>
			static Delegate cb_onProviderSdpConfigReady;
#pragma warning disable 0169
			static Delegate GetOnProviderSdpConfigReadyHandler ()
			{
				if (cb_onProviderSdpConfigReady == null)
					cb_onProviderSdpConfigReady = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnProviderSdpConfigReady);
				return cb_onProviderSdpConfigReady;
			}
			
			/// <summary>
			/// Entry point when Java calls onProviderSdpConfigReady on a listener with a managed
			/// peer.
			/// </summary>
			static void n_OnProviderSdpConfigReady (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListener __this = global::Java.Lang.Object.GetObject<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.OnProviderSdpConfigReady ();
			}
#pragma warning restore 0169
			
			IntPtr id_onProviderSdpConfigReady;
			public void OnProviderSdpConfigReady ()
			{
				// Same lazy per-instance method ID lookup as OnProviderError.
				if (id_onProviderSdpConfigReady == IntPtr.Zero)
					id_onProviderSdpConfigReady = JNIEnv.GetMethodID (class_ref, "onProviderSdpConfigReady", "()V");
				JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onProviderSdpConfigReady);
			}
			
		}
		/// <summary>
		/// Carries the ErrorDetail constant from onProviderError to ProviderError event handlers as
		/// P0. A null from Java stays null.
		/// </summary>
		public class ProviderErrorEventArgs : global::System.EventArgs
		{
			public ProviderErrorEventArgs (global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail p0)
			{
				this.p0 = p0;
			}
			global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail p0;
			public global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail P0 {
				get { return p0; }
			}
		}

		/// <summary>
		/// A Java object of its own registered class that implements the listener interface and
		/// turns each callback into a .NET delegate call. The provider creates one, shares it
		/// between both events, and passes itself as sender.
		/// </summary>
		[global::Android.Runtime.Register ("mono/com/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider_StateChangedListenerImplementor")]
		internal sealed class IStateChangedListenerImplementor : global::Java.Lang.Object, IStateChangedListener {
			object sender;
			/// <summary>
			/// Creates the Java peer first (StartCreateInstance, then FinishCreateInstance) and
			/// stores the sender afterwards.
			/// </summary>
			public IStateChangedListenerImplementor (object sender)
				: base (
					global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider_StateChangedListenerImplementor", "()V"),
					JniHandleOwnership.TransferLocalRef)
			{
				global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
				this.sender = sender;
			}
	
			/// <summary>
			/// Multicast delegate that the ProviderError event's add and remove accessors combine
			/// into.
			/// </summary>
			public global::System.EventHandler<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.ProviderErrorEventArgs> OnProviderErrorHandler;
			public void OnProviderError (global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail p0)
			{
				// Copied to a local first, so a handler removed on another thread between the null
				// check and the call cannot cause a NullReferenceException.
				global::System.EventHandler<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.ProviderErrorEventArgs> __h = OnProviderErrorHandler;
				if (__h != null)
					__h (sender, new global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.ProviderErrorEventArgs (p0));
			}
	
			/// <summary>
			/// Multicast delegate that ProviderSdpConfigReady's add and remove accessors combine
			/// into.
			/// </summary>
			public global::System.EventHandler OnProviderSdpConfigReadyHandler;
			public void OnProviderSdpConfigReady ()
			{
				// Same snapshot-then-invoke pattern. Each callback gets a new EventArgs instance.
				global::System.EventHandler __h = OnProviderSdpConfigReadyHandler;
				if (__h != null)
					__h (sender, new global::System.EventArgs ());
			}
	
			/// <summary>
			/// True only when neither event has handlers left. The remove accessors use this to
			/// decide whether to detach the listener from the provider.
			/// </summary>
			internal static bool __IsEmpty (IStateChangedListenerImplementor value)
			{
				return value.OnProviderErrorHandler == null && value.OnProviderSdpConfigReadyHandler == null;
			}
		}
		
		/// <summary>
		/// On add, EventHelper reuses the implementor held in the weak reference if it is still
		/// alive. Otherwise it creates one with __CreateIStateChangedListenerImplementor, installs
		/// it with SetStateChangedListener, and then appends the handler.
		/// </summary>
		public event global::System.EventHandler<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.ProviderErrorEventArgs> ProviderError {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListener, global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListenerImplementor> (ref weak_implementor_SetStateChangedListener, __CreateIStateChangedListenerImplementor, SetStateChangedListener, __h => __h.OnProviderErrorHandler += value);
			}
			remove {
				// On remove, the handler is taken off the implementor. If __IsEmpty then reports
				// no handlers for either event, SetStateChangedListener(null) detaches it. For
				// example, with one handler on each event, removing the ProviderError handler
				// keeps the listener, and removing the other one clears it.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListener, global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListenerImplementor> (ref weak_implementor_SetStateChangedListener, global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListenerImplementor.__IsEmpty, __v => SetStateChangedListener (null), __h => __h.OnProviderErrorHandler -= value);
			}
		}
		
		/// <summary>
		/// Shares the implementor and weak reference with ProviderError, so subscribing to both
		/// events installs only one Java listener.
		/// </summary>
		public event global::System.EventHandler ProviderSdpConfigReady {
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListener, global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListenerImplementor> (ref weak_implementor_SetStateChangedListener, __CreateIStateChangedListenerImplementor, SetStateChangedListener, __h => __h.OnProviderSdpConfigReadyHandler += value);
			}
			remove {
				// The listener is cleared only after the ProviderError handlers are gone as well,
				// because __IsEmpty checks both handler fields.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListener, global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListenerImplementor> (ref weak_implementor_SetStateChangedListener, global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.IStateChangedListenerImplementor.__IsEmpty, __v => SetStateChangedListener (null), __h => __h.OnProviderSdpConfigReadyHandler -= value);
			}
		}
		
		/// <summary>
		/// Factory that EventHelper calls. Passing `this` makes the provider the sender for both
		/// events.
		/// </summary>
		RtpPacketProvider.IStateChangedListenerImplementor __CreateIStateChangedListenerImplementor ()
		{
			return new RtpPacketProvider.IStateChangedListenerImplementor (this);
		}
		
		/// <summary>
		/// Shared by both events. The provider only holds the implementor weakly, so the managed
		/// side does not keep it alive on its own.
		/// </summary>
		private System.WeakReference weak_implementor_SetStateChangedListener;
	}
}
