/*
 * Wraps two Java classes so .NET code can create their objects and hold references to them through
 * JNI. Each wrapper keeps one static JniPeerMembers that binds it to its Java class, and every JNI
 * call in the wrapper goes through it. The parameterless constructors create a new Java object,
 * and the protected ones wrap a Java object that already exists. HttpRequest also exposes the Java
 * string field b as the property B.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;


namespace Com.Miredex.Net.Streaming.Proxy.Server.Http {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server.http']/class[@name='HttpRequest']"
	[global::Android.Runtime.Register ("com/miredex/net/streaming/proxy/server/http/HttpRequest", DoNotGenerateAcw=true)]
	public class HttpRequest : global::Java.Lang.Object {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server.http']/class[@name='HttpRequest']/field[@name='b' and @type='java.lang.String']"
		[Register ("b")]
		 public string B {
			get {
				// Reads field b through JNI. TransferLocalRef lets the local reference from
				// GetObjectValue be released once the text has been copied into a .NET string.
				var __ret = JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("b.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			}
			set {
				// A new Java string is created as a local reference, because JNI can only store
				// Java objects in the field.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("b.Ljava/lang/String;", this, new JniObjectReference (native_value, JniObjectReferenceType.Invalid));
				} finally {
					// The finally block frees the local reference even if SetValue throws, so
					// repeated sets do not pile up local references. The field keeps its own
					// reference to the string.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}


		/// <summary>
		/// The JNI class handle, resolved through the shared _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Gives the base class the field and method lookups bound to this Java class.
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// The managed type that _members was built for, used together with ThresholdClass by
			// the base class.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists, using the handle and the ownership rule passed
		/// in. No new Java object is created.
		/// </summary>
		protected HttpRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server.http']/class[@name='HttpRequest']/constructor[@name='HttpRequest' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe HttpRequest () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists. Creating a second one
			// would leave the first without a peer.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() passes the runtime type, so a derived managed type is used when creating
			// the instance.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The handle is set before the Java constructor runs in FinishCreateInstance, so the
			// wrapper is already bound to its object.
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Built once per type. Every field, method and class lookup above goes through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/net/streaming/proxy/server/http/HttpRequest", typeof (HttpRequest));
	}


	// Metadata.xml XPath class reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server.http']/class[@name='HttpResponse']"
	[global::Android.Runtime.Register ("com/miredex/net/streaming/proxy/server/http/HttpResponse", DoNotGenerateAcw=true)]
	public class HttpResponse : global::Java.Lang.Object {


		/// <summary>
		/// Same handle lookup as in HttpRequest, bound to the HttpResponse Java class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one.
		/// </summary>
		protected HttpResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server.http']/class[@name='HttpResponse']/constructor[@name='HttpResponse' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe HttpResponse () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same guard as in HttpRequest, so only one Java object is made per wrapper.
			if (Handle != IntPtr.Zero)
				return;

			// Starts creation with the runtime type, then the handle is attached before the "()V"
			// constructor finishes it.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// The HttpResponse binding, shared by all its members above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/net/streaming/proxy/server/http/HttpResponse", typeof (HttpResponse));
	}
}
