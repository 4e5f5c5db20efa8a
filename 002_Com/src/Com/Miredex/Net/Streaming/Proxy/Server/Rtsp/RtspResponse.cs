/*
 * Gives .NET code a peer for a Java RtspResponse object, going through JNI for every member. The
 * property D has no managed storage: each get and set goes to the Java field d through the shared
 * static _members table. Instances either come from the public constructor, which creates a new
 * Java object, or wrap an existing Java object through the handle constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Miredex.Net.Streaming.Proxy.Server.Rtsp
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server.rtsp']/class[@name='RtspResponse']"
	[global::Android.Runtime.Register ("com/miredex/net/streaming/proxy/server/rtsp/RtspResponse", DoNotGenerateAcw=true)]
	public class RtspResponse : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server.rtsp']/class[@name='RtspResponse']/field[@name='d' and @type='java.lang.String']"
		[Register ("d")]
		public string D {
			get {
				// The lookup key is the field name "d" plus the JNI signature of java.lang.String.
				const string __id = "d.Ljava/lang/String;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// The field's local reference is copied into a .NET string, then freed because
				// ownership is passed as TransferLocalRef.
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "d.Ljava/lang/String;";
				// value is copied into a new Java string held as a local reference, and the
				// finally block frees it whatever SetValue does.
				var native_d = JNIEnv.NewString (value);
				try {
					JniObjectReference __v = new JniObjectReference (native_d);
					_members.InstanceFields.SetValue (__id, this, __v);
				} finally {
				JNIEnv.DeleteLocalRef (native_d);
			}
			}
		}

		/// <summary>
		/// Exposes the raw JNI class handle taken from the shared member table.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

			/// <summary>
			/// One static table serves all instances, so the cost of looking up IDs is paid once
			/// per member.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/net/streaming/proxy/server/rtsp/RtspResponse", typeof (RtspResponse));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Both properties report the Java class and managed type that _members describes, for use
		/// by the base class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected RtspResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server.rtsp']/class[@name='RtspResponse']/constructor[@name='RtspResponse' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe RtspResponse () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the handle is already set, a Java object is already bound to this peer, and the
			// constructor leaves it alone.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			try {
				// The actual runtime type is passed so a managed subclass is created as itself,
				// and the returned local reference is handed to SetHandle before
				// FinishCreateInstance completes construction.
				var __rm = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

	}

}
