namespace Com.Miredex.Player.Exoplayer.Extractor.Flv {
 
 /// <java-name>com/miredex/player/exoplayer/extractor/flv/TdMetaDataListener</java-name>
 [global::Android.Runtime.Register ("com/miredex/player/exoplayer/extractor/flv/TdMetaDataListener", "", "Com.Miredex.Player.Exoplayer.Extractor.Flv.ITdMetaDataListenerInvoker")]
 public interface ITdMetaDataListener : global::Android.Runtime.IJavaObject {
  
 	/// <java-name>onMetaDataReceived</java-name>
 	[global::Android.Runtime.Register ("onMetaDataReceived", "(Ljava/util/Map;)V", "GetOnMetaDataReceived_Ljava_util_Map_Handler:Com.Miredex.Player.Exoplayer.Extractor.Flv.ITdMetaDataListenerInvoker, SeldaNix.Android")]
 	void OnMetaDataReceived (global::System.Collections.Generic.IDictionary<string, global::Java.Lang.Object> p0);
 
 }
}
