// Binding of com.miredex.net.streaming.proxy.dataprovider.DataProvider (missing from the first commit), in the generator's style.
using System;
using Android.Runtime;
using Com.Miredex.Net.Streaming.Proxy.Decoder;
using Java.Interop;

namespace Com.Miredex.Net.Streaming.Proxy.Dataprovider {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.miredex.net.streaming.proxy.dataprovider']/class[@name='DataProvider']"
	[global::Android.Runtime.Register ("com/miredex/net/streaming/proxy/dataprovider/DataProvider", DoNotGenerateAcw=true)]
	public abstract class DataProvider : global::Java.Lang.Object {

		/// <summary>
		/// One lookup table for the Java DataProvider class, shared by all managed subclasses; the
		/// invoker below keeps a separate one.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/net/streaming/proxy/dataprovider/DataProvider", typeof (DataProvider));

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

		/// <summary>
		/// Subclasses chain to this, and the runtime uses it to wrap an existing Java DataProvider.
		/// </summary>
		protected DataProvider (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The static cache for the createEmptyPacket callback, filled the first time
		/// GetCreateEmptyPacketHandler runs.
		/// </summary>
		static Delegate cb_createEmptyPacket;
#pragma warning disable 0169
		/// <summary>
		/// Named in CreateEmptyPacket's Register attribute; the delegate it returns is what Java
		/// invokes when it calls createEmptyPacket on a managed subclass.
		/// </summary>
		static Delegate GetCreateEmptyPacketHandler ()
		{
			if (cb_createEmptyPacket == null)
				cb_createEmptyPacket = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CreateEmptyPacket);
			return cb_createEmptyPacket;
		}

		/// <summary>
		/// Finds the managed object behind Java's this without owning that reference, calls the
		/// override, and hands the packet back as a new local reference.
		/// </summary>
		static IntPtr n_CreateEmptyPacket (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<DataProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.CreateEmptyPacket ());
		}
#pragma warning restore 0169

		/// <summary>
		/// The Java return type is Packet, exposed here through the IPacket interface.
		/// </summary>
		[Register ("createEmptyPacket", "()Lcom/miredex/net/streaming/proxy/dataprovider/Packet;", "GetCreateEmptyPacketHandler")]
		public abstract global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.IPacket CreateEmptyPacket ();

		static Delegate cb_onAudioConfigDecoded_Lcom_miredex_net_streaming_proxy_decoder_AudioConfig_;
#pragma warning disable 0169
		static Delegate GetOnAudioConfigDecoded_Lcom_miredex_net_streaming_proxy_decoder_AudioConfig_Handler ()
		{
			if (cb_onAudioConfigDecoded_Lcom_miredex_net_streaming_proxy_decoder_AudioConfig_ == null)
				cb_onAudioConfigDecoded_Lcom_miredex_net_streaming_proxy_decoder_AudioConfig_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnAudioConfigDecoded_Lcom_miredex_net_streaming_proxy_decoder_AudioConfig_);
			return cb_onAudioConfigDecoded_Lcom_miredex_net_streaming_proxy_decoder_AudioConfig_;
		}

		/// <summary>
		/// Both the provider and the config references belong to the Java caller, so both wrappers
		/// use DoNotTransfer.
		/// </summary>
		static void n_OnAudioConfigDecoded_Lcom_miredex_net_streaming_proxy_decoder_AudioConfig_ (IntPtr jnienv, IntPtr native__this, IntPtr native_audioConfig)
		{
			var __this = global::Java.Lang.Object.GetObject<DataProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var audioConfig = global::Java.Lang.Object.GetObject<AudioConfig> (native_audioConfig, JniHandleOwnership.DoNotTransfer);
			__this.OnAudioConfigDecoded (audioConfig);
		}
#pragma warning restore 0169

		[Register ("onAudioConfigDecoded", "(Lcom/miredex/net/streaming/proxy/decoder/AudioConfig;)V", "GetOnAudioConfigDecoded_Lcom_miredex_net_streaming_proxy_decoder_AudioConfig_Handler")]
		public abstract void OnAudioConfigDecoded (AudioConfig audioConfig);

		static Delegate cb_onAudioDataDecoded_arrayBII;
#pragma warning disable 0169
		static Delegate GetOnAudioDataDecoded_arrayBIIHandler ()
		{
			if (cb_onAudioDataDecoded_arrayBII == null)
				cb_onAudioDataDecoded_arrayBII = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLII_V) n_OnAudioDataDecoded_arrayBII);
			return cb_onAudioDataDecoded_arrayBII;
		}

		/// <summary>
		/// audioDataLength travels with the array, so the array can be longer than the data; the
		/// example sends 6 of 10 bytes.
		/// </summary>
		static void n_OnAudioDataDecoded_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_audioData, int audioDataLength, int timestamp)
		{
			var __this = global::Java.Lang.Object.GetObject<DataProvider> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java bytes into a new managed array for the override.
			byte[] audioData = (byte[]) JNIEnv.GetArray (native_audioData, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.OnAudioDataDecoded (audioData, audioDataLength, timestamp);
			// Whatever the override wrote is copied back into the Java array so the Java caller
			// sees it; a null array skips the copy.
			if (audioData != null)
				JNIEnv.CopyArray (audioData, native_audioData);
		}
#pragma warning restore 0169

		[Register ("onAudioDataDecoded", "([BII)V", "GetOnAudioDataDecoded_arrayBIIHandler")]
		public abstract void OnAudioDataDecoded (byte[] audioData, int audioDataLength, int timestamp);
	}

	/// <summary>
	/// Wraps Java DataProvider objects that have no managed subclass; each abstract member is
	/// forwarded to the Java method of the real object.
	/// </summary>
	[global::Android.Runtime.Register ("com/miredex/net/streaming/proxy/dataprovider/DataProvider", DoNotGenerateAcw=true)]
	internal class DataProviderInvoker : DataProvider {

		public DataProviderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// Keyed to typeof(DataProviderInvoker), so ThresholdType identifies the invoker rather
		/// than the abstract base.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/net/streaming/proxy/dataprovider/DataProvider", typeof (DataProviderInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		[Register ("createEmptyPacket", "()Lcom/miredex/net/streaming/proxy/dataprovider/Packet;", "GetCreateEmptyPacketHandler")]
		public override unsafe IPacket CreateEmptyPacket ()
		{
			// InvokeAbstractObjectMethod dispatches to the Java override. TransferLocalRef lets
			// the wrapper free the returned local reference, and a Packet without a managed peer
			// is wrapped as IPacketInvoker.
			return global::Java.Lang.Object.GetObject<IPacket> (_members.InstanceMethods.InvokeAbstractObjectMethod ("createEmptyPacket.()Lcom/miredex/net/streaming/proxy/dataprovider/Packet;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		[Register ("onAudioConfigDecoded", "(Lcom/miredex/net/streaming/proxy/decoder/AudioConfig;)V", "GetOnAudioConfigDecoded_Lcom_miredex_net_streaming_proxy_decoder_AudioConfig_Handler")]
		public override unsafe void OnAudioConfigDecoded (AudioConfig audioConfig)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null config reaches Java as a null reference.
				__args [0] = new JniArgumentValue (audioConfig == null ? IntPtr.Zero : ((global::Java.Lang.Object) audioConfig).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("onAudioConfigDecoded.(Lcom/miredex/net/streaming/proxy/decoder/AudioConfig;)V", this, __args);
			} finally {
				// Keeps the managed wrapper, and so its Java reference, alive until the Java call
				// has returned.
				GC.KeepAlive (audioConfig);
			}
		}

		[Register ("onAudioDataDecoded", "([BII)V", "GetOnAudioDataDecoded_arrayBIIHandler")]
		public override unsafe void OnAudioDataDecoded (byte[] audioData, int audioDataLength, int timestamp)
		{
			// Copies the managed bytes into a new Java array for the call.
			IntPtr native_audioData = JNIEnv.NewArray (audioData);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_audioData);
				__args [1] = new JniArgumentValue (audioDataLength);
				__args [2] = new JniArgumentValue (timestamp);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("onAudioDataDecoded.([BII)V", this, __args);
			} finally {
				if (audioData != null) {
					// Copies the Java array back after the call, so changes made on the Java side
					// reach the caller's array, and then frees the temporary local reference.
					JNIEnv.CopyArray (native_audioData, audioData);
					JNIEnv.DeleteLocalRef (native_audioData);
				}
				GC.KeepAlive (audioData);
			}
		}
	}
}
