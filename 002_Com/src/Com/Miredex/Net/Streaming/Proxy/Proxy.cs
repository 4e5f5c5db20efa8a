// Binding of com.miredex.net.streaming.proxy.Proxy (missing from the first commit; named by __TypeRegistrations), in the generator's style.
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Miredex.Net.Streaming.Proxy {

	[global::Android.Runtime.Register ("com/miredex/net/streaming/proxy/Proxy", DoNotGenerateAcw=true)]
	public class Proxy : global::Java.Lang.Object {

		/// <summary>
		/// Every Proxy wrapper shares this lookup table, keyed by the Java class name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/net/streaming/proxy/Proxy", typeof (Proxy));

		/// <summary>
		/// Hides the inherited class_ref so that code in this namespace gets the handle of Proxy's
		/// own Java class.
		/// </summary>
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
		/// Used only to wrap a Java Proxy that already exists; transfer governs who frees the
		/// reference.
		/// </summary>
		protected Proxy (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// A nested Java enum, written with $ separators in JNI form.
		/// </summary>
		[global::Android.Runtime.Register ("com/miredex/net/streaming/proxy/Proxy$StateChangedListener$ErrorDetail", DoNotGenerateAcw=true)]
		public sealed class StateChangedListenerErrorDetail : global::Java.Lang.Enum {

			static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/net/streaming/proxy/Proxy$StateChangedListener$ErrorDetail", typeof (StateChangedListenerErrorDetail));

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
			/// Not public: instances arise only when the runtime wraps Java enum constants.
			/// </summary>
			internal StateChangedListenerErrorDetail (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
