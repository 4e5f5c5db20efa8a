/*
 * Lets .NET code call a Java object whose class extends the abstract Java class Server when no
 * more specific managed wrapper applies. The runtime builds it only through the handle
 * constructor, so each instance wraps a Java object that already exists. Every override turns its
 * arguments into JNI values and calls the Java method by name and signature with an InvokeAbstract
 * method, so the Java object's own implementation runs. Apart from the wrapped handle it keeps no
 * state of its own.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Miredex.Net.Streaming.Proxy.Server
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server']/abstract-class[@name='Server']"
	[global::Android.Runtime.Register ("com/miredex/net/streaming/proxy/server/Server", DoNotGenerateAcw=true)]
	internal class ServerInvoker : global::Com.Miredex.Net.Streaming.Proxy.Server.Server {

		/// <summary>
		/// This is the only constructor, so an instance can only wrap a handle that already exists,
		/// and ownership follows transfer.
		/// </summary>
		public ServerInvoker (global::System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>
		/// The table is keyed on the Java class Server but tied to ServerInvoker as its managed
		/// type, so lookups use Server's method signatures.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/net/streaming/proxy/server/Server", typeof (ServerInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server']/abstract-class[@name='Server']/method[@name='getUri' and count(parameter)=0]"
		public override unsafe global::Java.Net.URI Uri {
			[global::Android.Runtime.Register ("getUri", "()Ljava/net/URI;", "GetGetUriHandler")]
			get {
				// The call returns a local reference to a java.net.URI; GetObject wraps it as a
				// managed URI and, under TransferLocalRef, frees that reference.
				return global::Java.Lang.Object.GetObject<global::Java.Net.URI> (_members.InstanceMethods.InvokeAbstractObjectMethod ("getUri.()Ljava/net/URI;", this, null).Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server']/abstract-class[@name='Server']/method[@name='bindAndListen' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("bindAndListen", "(I)V", "GetBindAndListen_IHandler")]
		public override unsafe void BindAndListen (int p0)
		{
			// One stack slot matches the single int in the signature "(I)V". p0 is passed to Java
			// as it is, and no range check is done on this side.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("bindAndListen.(I)V", this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server']/abstract-class[@name='Server']/method[@name='disconnectAndUnbind' and count(parameter)=0]"
		[global::Android.Runtime.Register ("disconnectAndUnbind", "()V", "GetDisconnectAndUnbindHandler")]
		public override unsafe void DisconnectAndUnbind ()
		{
			// The signature "()V" takes no arguments, so null is passed instead of an argument
			// array.
			_members.InstanceMethods.InvokeAbstractVoidMethod ("disconnectAndUnbind.()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server']/abstract-class[@name='Server']/method[@name='onProcessMessage' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[global::Android.Runtime.Register ("onProcessMessage", "(Ljava/lang/Object;)V", "GetOnProcessMessage_Ljava_lang_Object_Handler")]
		public override unsafe void OnProcessMessage (global::Java.Lang.Object p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null p0 becomes IntPtr.Zero, which Java receives as null. Otherwise the
				// object's existing handle is passed and no new reference is made.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("onProcessMessage.(Ljava/lang/Object;)V", this, __args);
			} finally {
				// KeepAlive keeps p0 reachable until the JNI call returns, so the collector can't
				// finalize the peer and free its handle while Java is still using it.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server']/abstract-class[@name='Server']/method[@name='setDataProvider' and count(parameter)=1 and parameter[1][@type='com.miredex.net.streaming.proxy.dataprovider.DataProvider']]"
		[global::Android.Runtime.Register ("setDataProvider", "(Lcom/miredex/net/streaming/proxy/dataprovider/DataProvider;)V", "GetSetDataProvider_Lcom_miredex_net_streaming_proxy_dataprovider_DataProvider_Handler")]
		public override unsafe void SetDataProvider (global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.DataProvider p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Marshalled the same way as in OnProcessMessage: null becomes a Java null, and
				// otherwise the provider's handle is passed directly.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod ("setDataProvider.(Lcom/miredex/net/streaming/proxy/dataprovider/DataProvider;)V", this, __args);
			} finally {
				// This keeps the provider peer alive until the call has finished, for the same
				// reason as in OnProcessMessage.
				global::System.GC.KeepAlive (p0);
			}
		}

	}

}
