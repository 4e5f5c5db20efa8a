namespace Com.Miredex.Net.Streaming.Proxy.Dataprovider {
 
 /// <java-name>com/miredex/net/streaming/proxy/dataprovider/Packet</java-name>
 [global::Android.Runtime.Register ("com/miredex/net/streaming/proxy/dataprovider/Packet", "", "Com.Miredex.Net.Streaming.Proxy.Dataprovider.IPacketInvoker")]
 public interface IPacket : global::Android.Runtime.IJavaObject {
  
 	/// <java-name>getData</java-name>
 	[global::Android.Runtime.Register ("getData", "()[B", "GetGetDataHandler:Com.Miredex.Net.Streaming.Proxy.Dataprovider.IPacketInvoker, SeldaNix.Android")]
 	byte[] GetData ();
 
 	/// <java-name>getLength</java-name>
 	int Length {
 		// Binds Java getLength with signature ()I: no arguments, returns int. The handler is
 		// looked up by name on IPacketInvoker in SeldaNix.Android, so renaming either breaks
 		// binding.
 		[global::Android.Runtime.Register ("getLength", "()I", "GetGetLengthHandler:Com.Miredex.Net.Streaming.Proxy.Dataprovider.IPacketInvoker, SeldaNix.Android")] get;
 	}
 }
}
