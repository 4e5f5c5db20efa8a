/*
 * Wraps a Java RtspRequest object for .NET code through JNI. Each instance is a managed peer that
 * holds a handle to a Java object, and B reads and writes the Java field b on every access instead
 * of keeping a managed copy. All field and constructor lookups go through the one static _members
 * table, keyed by the Java class name.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Miredex.Net.Streaming.Proxy.Server.Rtsp
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server.rtsp']/class[@name='RtspRequest']"
	[global::Android.Runtime.Register ("com/miredex/net/streaming/proxy/server/rtsp/RtspRequest", DoNotGenerateAcw=true)]
	public class RtspRequest : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server.rtsp']/class[@name='RtspRequest']/field[@name='b' and @type='java.lang.String']"
		[Register ("b")]
		public string B {
			get {
				// The id joins the field name and its JNI type signature, and _members uses it to
				// find the field.
				const string __id = "b.Ljava/lang/String;";
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// The field comes back as a local reference; GetString copies it into a .NET
				// string, and TransferLocalRef releases that reference afterwards.
				return global::Android.Runtime.JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "b.Ljava/lang/String;";
				// NewString makes a Java copy of value as a local reference, and the finally block
				// deletes it even if SetValue throws, so repeated sets don't pile up local
				// references.
				var native_b = JNIEnv.NewString (value);
				try {
					JniObjectReference __v = new JniObjectReference (native_b);
					_members.InstanceFields.SetValue (__id, this, __v);
				} finally {
				JNIEnv.DeleteLocalRef (native_b);
			}
			}
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

			/// <summary>
			/// The table is shared by every instance and caches field and method IDs after their
			/// first lookup.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/net/streaming/proxy/server/rtsp/RtspRequest", typeof (RtspRequest));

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
		/// The runtime calls this to wrap an existing Java object, and transfer tells the peer
		/// whether it takes over the reference.
		/// </summary>
		protected RtspRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server.rtsp']/class[@name='RtspRequest']/constructor[@name='RtspRequest' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe RtspRequest () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means a Java object exists for this peer, so creating
			// another here would give two.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			try {
				var __rm = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				// SetHandle has to run between the two calls so the peer is tied to its handle
				// before FinishCreateInstance runs the no-argument Java constructor "()V".
				SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

	}

}
