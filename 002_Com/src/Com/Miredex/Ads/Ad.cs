// Binding of com.miredex.ads.Ad (missing from the first commit; named by __TypeRegistrations), in the generator's style.
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Miredex.Ads {

	/// <summary>
	/// DoNotGenerateAcw means no Java callable wrapper is emitted, because the Java class itself
	/// comes from the Java side.
	/// </summary>
	[global::Android.Runtime.Register ("com/miredex/ads/Ad", DoNotGenerateAcw=true)]
	public class Ad : global::Java.Lang.Object {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/ads/Ad", typeof (Ad));

		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType let Java.Lang.Object decide when a call may go
		/// nonvirtually to this exact class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java Ad; transfer says whether this wrapper takes over that reference.
		/// </summary>
		protected Ad (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
