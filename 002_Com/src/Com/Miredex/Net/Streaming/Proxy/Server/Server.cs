// Binding of com.miredex.net.streaming.proxy.server.Server (missing from the first commit), in the generator's style.
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Miredex.Net.Streaming.Proxy.Server {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server']/abstract-class[@name='Server']"
	[global::Android.Runtime.Register ("com/miredex/net/streaming/proxy/server/Server", DoNotGenerateAcw=true)]
	public abstract class Server : global::Java.Lang.Object {

		/// <summary>
		/// Member lookups for the Java Server class, shared by all managed subclasses.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/net/streaming/proxy/server/Server", typeof (Server));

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
		/// Subclasses chain to this when the runtime wraps a Java Server; there is no constructor
		/// that creates one from managed code.
		/// </summary>
		protected Server (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The delegate is built on the first request and reused after that; GetGetUriHandler is
		/// named in the Register attribute on Uri.
		/// </summary>
		static Delegate cb_getUri;
#pragma warning disable 0169
		static Delegate GetGetUriHandler ()
		{
			if (cb_getUri == null)
				cb_getUri = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUri);
			return cb_getUri;
		}

		/// <summary>
		/// Java calling getUri on a managed subclass arrives here. The managed peer is found
		/// without taking Java's reference, Uri is read, and the result goes back as a new local
		/// reference.
		/// </summary>
		static IntPtr n_GetUri (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Server> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Uri);
		}
#pragma warning restore 0169

		/// <summary>
		/// Abstract and getter only: each subclass supplies the URI, and Java reaches it through
		/// the handler.
		/// </summary>
		public abstract global::Java.Net.URI Uri {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.miredex.net.streaming.proxy.server']/abstract-class[@name='Server']/method[@name='getUri' and count(parameter)=0]"
			[Register ("getUri", "()Ljava/net/URI;", "GetGetUriHandler")] get;
		}

		static Delegate cb_bindAndListen_I;
#pragma warning disable 0169
		static Delegate GetBindAndListen_IHandler ()
		{
			if (cb_bindAndListen_I == null)
				cb_bindAndListen_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_BindAndListen_I);
			return cb_bindAndListen_I;
		}

		/// <summary>
		/// p0 is passed through unchanged; the binding gives it no meaning of its own.
		/// </summary>
		static void n_BindAndListen_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Server> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.BindAndListen (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// The third Register argument names the handler getter, which is what lets a managed
		/// subclass serve the Java method.
		/// </summary>
		[Register ("bindAndListen", "(I)V", "GetBindAndListen_IHandler")]
		public abstract void BindAndListen (int p0);

		static Delegate cb_disconnectAndUnbind;
#pragma warning disable 0169
		static Delegate GetDisconnectAndUnbindHandler ()
		{
			if (cb_disconnectAndUnbind == null)
				cb_disconnectAndUnbind = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_DisconnectAndUnbind);
			return cb_disconnectAndUnbind;
		}

		/// <summary>
		/// Forwards Java's disconnectAndUnbind to the managed override; there are no arguments to
		/// convert.
		/// </summary>
		static void n_DisconnectAndUnbind (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Server> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DisconnectAndUnbind ();
		}
#pragma warning restore 0169

		[Register ("disconnectAndUnbind", "()V", "GetDisconnectAndUnbindHandler")]
		public abstract void DisconnectAndUnbind ();

		static Delegate cb_onProcessMessage_Ljava_lang_Object_;
#pragma warning disable 0169
		static Delegate GetOnProcessMessage_Ljava_lang_Object_Handler ()
		{
			if (cb_onProcessMessage_Ljava_lang_Object_ == null)
				cb_onProcessMessage_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnProcessMessage_Ljava_lang_Object_);
			return cb_onProcessMessage_Ljava_lang_Object_;
		}

		/// <summary>
		/// The message arrives as a plain Java object, so an override has to inspect or cast it
		/// itself.
		/// </summary>
		static void n_OnProcessMessage_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Server> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer: the reference belongs to the JNI call, so this wrapper must not free
			// it.
			var p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnProcessMessage (p0);
		}
#pragma warning restore 0169

		[Register ("onProcessMessage", "(Ljava/lang/Object;)V", "GetOnProcessMessage_Ljava_lang_Object_Handler")]
		public abstract void OnProcessMessage (global::Java.Lang.Object p0);

		static Delegate cb_setDataProvider_Lcom_miredex_net_streaming_proxy_dataprovider_DataProvider_;
#pragma warning disable 0169
		static Delegate GetSetDataProvider_Lcom_miredex_net_streaming_proxy_dataprovider_DataProvider_Handler ()
		{
			if (cb_setDataProvider_Lcom_miredex_net_streaming_proxy_dataprovider_DataProvider_ == null)
				cb_setDataProvider_Lcom_miredex_net_streaming_proxy_dataprovider_DataProvider_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetDataProvider_Lcom_miredex_net_streaming_proxy_dataprovider_DataProvider_);
			return cb_setDataProvider_Lcom_miredex_net_streaming_proxy_dataprovider_DataProvider_;
		}

		static void n_SetDataProvider_Lcom_miredex_net_streaming_proxy_dataprovider_DataProvider_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Server> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A Java provider with no managed subclass is wrapped as DataProviderInvoker, which is
			// registered on the same Java class.
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.DataProvider> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetDataProvider (p0);
		}
#pragma warning restore 0169

		[Register ("setDataProvider", "(Lcom/miredex/net/streaming/proxy/dataprovider/DataProvider;)V", "GetSetDataProvider_Lcom_miredex_net_streaming_proxy_dataprovider_DataProvider_Handler")]
		public abstract void SetDataProvider (global::Com.Miredex.Net.Streaming.Proxy.Dataprovider.DataProvider p0);

		// Named by __TypeRegistrations; the binding reads none of its constants.
		[global::Android.Runtime.Register ("com/miredex/net/streaming/proxy/server/Server$StateChangedListener$ErrorDetail", DoNotGenerateAcw=true)]
		public sealed class StateChangedListenerErrorDetail : global::Java.Lang.Enum {

			/// <summary>
			/// The enum's own lookup table; the binding reads none of its values.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/miredex/net/streaming/proxy/server/Server$StateChangedListener$ErrorDetail", typeof (StateChangedListenerErrorDetail));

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

			internal StateChangedListenerErrorDetail (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
	}
}
