// Example for the SeldaNix.Android binding: tracker, RTP provider, HTTP/RTSP messages and a metadata listener,
// each call answered by the SDK's Java side (stubs/SeldaNix.Java) through the JNI stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp;
using Com.Miredex.Net.Streaming.Proxy.Decoder;
using Com.Miredex.Net.Streaming.Proxy.Server.Http;
using Com.Miredex.Net.Streaming.Proxy.Server.Rtsp;
using Com.Miredex.Player.Exoplayer.Extractor.Flv;
using Com.Miredex.Util;

// Starts the Java side that answers every binding call below, so it has to run before the first of
// them.
Stubs.Jvm.Vm.Start();
// Prints what Logcat.TakeNew returns; each section calls it at its end so the Java side's log
// lines appear under that section.
void Log() { foreach (var l in Stubs.Os.Logcat.TakeNew()) Console.WriteLine("  log  " + l); }

Console.WriteLine("== AnalyticsTracker");
// The tracker is fetched once here, and a later GetTracker(null) result is compared with this
// instance by reference.
var tracker = AnalyticsTracker.GetTracker(new Android.App.Application(), true);
tracker.Initialize();
// Dimension keys are passed as strings: Mount is used directly, and HLS is looked up by name
// through ValueOf.
tracker.AddDimension(AnalyticsTracker.Dimension.Mount.ToString(), "LANTEMEXAAC");
tracker.AddDimension(AnalyticsTracker.Dimension.ValueOf("HLS").ToString(), "false");
tracker.AddType("live");
// loadTime is what StopTimer reports for a span that includes a 30 ms sleep; the second StopTimer
// on the next line prints what a stop with no running timer returns.
tracker.StartTimer(); Thread.Sleep(30); long loadTime = tracker.StopTimer();
Console.WriteLine("timer: " + loadTime + " ms, stopped again: " + tracker.StopTimer());
tracker.TrackStreamingConnectionSuccess("LANTEMEXAAC", "Lantemex", loadTime);
Console.WriteLine("same tracker: " + ReferenceEquals(tracker, AnalyticsTracker.GetTracker(null)));
Console.WriteLine("dimensions: " + string.Join(" ", AnalyticsTracker.Dimension.Values()!.Select(d => d!.ToString())));
Log();

Console.WriteLine("== RtpPacketProvider");
var asc = new byte[] { 0x12, 0x10 };   // AAC LC, 44100 Hz, 2 channels
var provider = new AacProvider(asc);
provider.ProviderSdpConfigReady += (s, e) => Console.WriteLine("listener: SDP config ready");
provider.ProviderError += (s, e) => Console.WriteLine("listener: provider error " + e.P0);
// This frame arrives before any audio config has been decoded, and whatever the provider logs or
// raises for it shows in the output.
provider.OnAudioDataDecoded(new byte[] { 1, 2, 3 }, 3, 0);
// GetSdpConfig comes only after this call, because ProfileSpecificSdpConfig reads MAudioConfig for
// the rate and channel count.
provider.OnAudioConfigDecoded(new AudioConfig(asc));
Console.WriteLine("config: " + provider.MAudioConfig + ", SDP ready: " + provider.IsSdpConfigReady);
var sdp = provider.GetSdpConfig("rtsp://127.0.0.1:8554/live");
Console.Write(sdp);
// Setting the next sequence number before any data is sent lets FirstPacketSequenceNumber be
// checked against 4000.
provider.MNextPacketSequenceNumber = 4000;
// A 10-byte frame holding 0x21 through 0x2A.
var frame = Enumerable.Range(0, 10).Select(i => (byte)(0x21 + i)).ToArray();
// The whole frame at timestamp 1000 gives a 14-byte payload: 4 header bytes from GetPayloadSize
// plus 10.
provider.OnAudioDataDecoded(frame, frame.Length, 1000);
// Only the first 6 bytes are sent, at timestamp 1023, so the AU size field is 6 and the payload is
// 10 bytes.
provider.OnAudioDataDecoded(frame, 6, 1023);
Console.WriteLine("first packet: seq " + provider.FirstPacketSequenceNumber + ", timestamp " + provider.FirstPacketTimestamp + "; next seq " + provider.MNextPacketSequenceNumber);
Console.WriteLine("empty packet length: " + provider.CreateEmptyPacket().Length);
Console.WriteLine("error details: " + string.Join(" ", RtpPacketProvider.StateChangedListenerErrorDetail.Values().Select(d => d.ToString())));
// A one-byte config, shorter than the two-byte one above; the log shows how the Java side handles
// it.
provider.OnAudioConfigDecoded(new AudioConfig(new byte[] { 0x12 }));
Log();

Console.WriteLine("== HTTP and RTSP");
// Each message is written out through its ToString, and the RTSP response carries the SDP text
// built above in D.
Console.Write(new HttpRequest { B = "/live/LANTEMEXAAC.aac" });
Console.Write(new HttpResponse());
Console.Write(new RtspRequest { B = "rtsp://127.0.0.1:8554/live" });
Console.WriteLine(new RtspResponse { D = sdp });

Console.WriteLine("== TdMetaDataListener");
var reader = new Stubs.Sdk.ScriptTagPayloadReader(new MetaListener());   // the SDK's FLV reader, listener attached
// The cue point mixes string and number properties, so the reader is given both AMF0 value
// encodings.
reader.parsePayload(ScriptTag("onCuePoint", ("cue_title", "Morning Show"), ("track_artist_name", "LANTEMEX"), ("cue_time_duration", 215000.0)), 12_500_000);
reader.parsePayload(ScriptTag("onMetaData", ("duration", 3600.5)), 0);

// Builds an AMF0 script-tag body: marker 2 and the name, marker 3 opening an object, each key
// followed by a typed value, then the object end.
static byte[] ScriptTag(string name, params (string Key, object Value)[] props)
{
    var b = new List<byte> { 2 };   // AMF0: the name string, then an object of string/number properties
    // Writes a 16-bit big-endian byte count and then the UTF-8 bytes; "Morning Show" becomes 0x00
    // 0x0C followed by 12 bytes.
    void Str(string s) { var u = Encoding.UTF8.GetBytes(s); b.Add((byte)(u.Length >> 8)); b.Add((byte)u.Length); b.AddRange(u); }
    // After the name, marker 3 opens the object whose properties follow.
    Str(name); b.Add(3);
    foreach (var (k, v) in props)
    {
        Str(k);
        // Strings get marker 2 and a length-prefixed text. Every other value is unboxed as double,
        // so it must be a boxed double, because a boxed int would throw; it is written as marker 0
        // and 8 big-endian bytes, which Reverse makes from BitConverter's little-endian output.
        if (v is string s) { b.Add(2); Str(s); }
        else { b.Add(0); b.AddRange(BitConverter.GetBytes(BitConverter.DoubleToInt64Bits((double)v)).Reverse()); }
    }
    // An empty key (two zero bytes) followed by 9 closes the object.
    b.AddRange(new byte[] { 0, 0, 9 });
    return b.ToArray();
}

// AAC in RTP as RFC 3640 AAC-hbr: one 16-bit AU header (13-bit size, 3-bit index) before each frame.
class AacProvider : RtpPacketProvider
{
    /// <summary>
    /// Kept so the SDP config parameter can carry it as lowercase hex: { 0x12, 0x10 } becomes
    /// "1210".
    /// </summary>
    readonly byte[] asc;
    public AacProvider(byte[] asc) { this.asc = asc; }
    /// <summary>
    /// Both attribute lines use payload type 96, and MAudioConfig must already be set when this is
    /// read.
    /// </summary>
    public override string ProfileSpecificSdpConfig =>
        "a=rtpmap:96 mpeg4-generic/" + MAudioConfig.SampleRate + "/" + MAudioConfig.ChannelCount + "\r\n" +
        "a=fmtp:96 streamtype=5;profile-level-id=15;mode=AAC-hbr;config=" + Convert.ToHexString(asc).ToLowerInvariant() + ";sizelength=13;indexlength=3;indexdeltalength=3";
    /// <summary>
    /// Four bytes come before the frame: the 16-bit AU-headers-length and one 16-bit AU header.
    /// </summary>
    public override int GetPayloadSize(int frameLength) => 4 + frameLength;
    public override void CreatePayload(byte[] frame, int length, byte[] packet, int offset)
    {
        // AU-headers-length counts bits, so one 16-bit header puts 16 in its low byte.
        packet[offset + 1] = 16;
        // The 13-bit size fills byte 2 and the top five bits of byte 3, which leaves the 3-bit
        // index at 0; a length of 10 gives 0x00 and 0x50, and a length of 6 gives 0x00 and 0x30.
        packet[offset + 2] = (byte)(length >> 5);
        packet[offset + 3] = (byte)(length << 3);
        // The frame bytes follow the four header bytes, so length must fit both the frame and the
        // room GetPayloadSize reserved.
        Array.Copy(frame, 0, packet, offset + 4, length);
        Console.WriteLine("createPayload: " + Convert.ToHexString(packet, 0, offset + 4 + length));
    }
}

/// <summary>
/// Receives the map the FLV reader builds from each script tag; sorting by key makes the printed
/// order independent of the map's order.
/// </summary>
class MetaListener : Java.Lang.Object, ITdMetaDataListener
{
    public void OnMetaDataReceived(IDictionary<string, Java.Lang.Object> p0) =>
        Console.WriteLine("metadata: " + string.Join(", ", p0.OrderBy(kv => kv.Key).Select(kv => kv.Key + "=" + kv.Value)));
}
