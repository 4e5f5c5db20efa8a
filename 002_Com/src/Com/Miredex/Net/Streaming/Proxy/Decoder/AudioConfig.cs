// Binding of com.miredex.net.streaming.proxy.decoder.AudioConfig (missing from the first commit), in the generator's style.
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Miredex.Net.Streaming.Proxy.Decoder {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.miredex.net.streaming.proxy.decoder']/class[@name='AudioConfig']"
	[global::Android.Runtime.Register ("com/miredex/net/streaming/proxy/decoder/AudioConfig", DoNotGenerateAcw=true)]
	public class AudioConfig : global::Java.Lang.Object {

		/// <summary>
		/// Lookup table for the Java AudioConfig class, shared by every wrapper and by the
		/// constructor below.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/net/streaming/proxy/decoder/AudioConfig", typeof (AudioConfig));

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

		protected AudioConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// The decoder's view of an AAC AudioSpecificConfig (ISO 14496-3 1.6.2.1): the Java side reads rate and channels from it.
		[Register (".ctor", "([B)V", "")]
		public unsafe AudioConfig (byte[] audioSpecificConfig) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A managed subclass that Java activated already has its handle at this point, so no
			// second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// A temporary Java copy of the config bytes, used only for the constructor call.
			IntPtr native_audioSpecificConfig = JNIEnv.NewArray (audioSpecificConfig);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_audioSpecificConfig);
				// Passing GetType() means a managed subclass gets a Java object of its own Java
				// type.
				var __r = _members.InstanceMethods.StartCreateInstance ("([B)V", GetType (), __args);
				// Takes over the new local reference; from here Handle is the Java object.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java ([B)V constructor on the object allocated above.
				_members.InstanceMethods.FinishCreateInstance ("([B)V", this, __args);
			} finally {
				// The temporary array is freed whether or not construction succeeded.
				JNIEnv.DeleteLocalRef (native_audioSpecificConfig);
				GC.KeepAlive (audioSpecificConfig);
			}
		}

		/// <summary>
		/// Nonvirtual calls reach AudioConfig's own Java getter, and the empty handler string means
		/// no managed override is possible.
		/// </summary>
		public unsafe int ChannelCount {
			[Register ("getChannelCount", "()I", "")]
			get { return _members.InstanceMethods.InvokeNonvirtualInt32Method ("getChannelCount.()I", this, null); }
		}

		public unsafe int SampleRate {
			[Register ("getSampleRate", "()I", "")]
			get { return _members.InstanceMethods.InvokeNonvirtualInt32Method ("getSampleRate.()I", this, null); }
		}
	}
}
