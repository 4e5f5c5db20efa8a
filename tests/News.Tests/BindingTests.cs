/*
 * Exercises the Com.Miredex binding classes inside the test process against the JVM that
 * Stubs.Jvm.Vm.Start starts from the static constructor, checking return values and the logcat
 * lines they write. Log drains new logcat lines, so each check sees only output since the previous
 * call. The nested classes act as Java-side callbacks: AacProvider supplies payloads and collects
 * packets, ErrorListener and MetaListener record what they are handed, and ScriptTag builds AMF0
 * bytes for the SDK's FLV script reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Com.Miredex.Net.Streaming.Proxy.Dataprovider;
using Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp;
using Com.Miredex.Net.Streaming.Proxy.Decoder;
using Com.Miredex.Net.Streaming.Proxy.Server.Http;
using Com.Miredex.Net.Streaming.Proxy.Server.Rtsp;
using Com.Miredex.Player.Exoplayer.Extractor.Flv;
using Com.Miredex.Util;
using Xunit;
using Dimension = Com.Miredex.Util.AnalyticsTracker.Dimension;
using ErrorDetail = Com.Miredex.Net.Streaming.Proxy.Dataprovider.Rtp.RtpPacketProvider.StateChangedListenerErrorDetail;

namespace News.Tests
{
    /// <summary>The binding library's own calls (002_Com), in this process against the SDK's Java side.</summary>
    public class BindingTests
    {
        static BindingTests() => Stubs.Jvm.Vm.Start();

        static string Log() => string.Join("\n", Stubs.Os.Logcat.TakeNew());

        [Fact]
        public void TrackerKeepsDimensionsTypesAndTimerAndRecordsEventsOnlyOnceInitialized()
        {
            // Passing true creates the tracker; the later call without it returns the same
            // instance.
            var tracker = AnalyticsTracker.GetTracker(null, true);
            Assert.Same(tracker, AnalyticsTracker.GetTracker(null));
            // Sent before Initialize, so it is dropped with a log line rather than recorded.
            tracker.TrackOnDemandPlaySuccess();
            // Stopping a timer that was never started gives -1.
            Assert.Equal(-1, tracker.StopTimer());
            // Mount is added twice and only the later value, LANTEMEXAAC, appears in the event
            // line; ValueOf with the Java name gives the same constant.
            tracker.AddDimension(Dimension.Mount.ToString(), "OLD");
            tracker.AddDimension(Dimension.ValueOf("Mount").ToString(), "LANTEMEXAAC");
            tracker.AddDimension(Dimension.Hls.ToString(), "false");
            // The duplicate type is kept once: the event line shows [live], not [live, live].
            tracker.AddType("live");
            tracker.AddType("live");
            tracker.Initialize();
            tracker.StartTimer();
            Thread.Sleep(30);
            long loadTime = tracker.StopTimer();
            // The reading is at least the 30 ms slept; 5000 is only a loose upper bound.
            Assert.InRange(loadTime, 30, 5000);
            // A second stop right after a reading gives -1, so StopTimer clears the timer.
            Assert.Equal(-1, tracker.StopTimer());
            tracker.TrackStreamingConnectionGeoBlocked("LANTEMEXAAC", "Lantemex", loadTime);
            var log = Log();
            Assert.Contains("not initialized, dropped: On Demand Play / Success", log);
            Assert.Contains("initialized (standard app)", log);
            // The event line joins category, action, the mount/name label and load time, then the
            // dimensions and types added above.
            Assert.Contains($"event Streaming Connection / Geo Blocked / LANTEMEXAAC/Lantemex / {loadTime} ms {{Mount=LANTEMEXAAC, HLS=false}} [live]", log);

            var names = Dimension.Values().Select(d => d.ToString()).ToList();
            // ToString gives the Java names (HLS, SBM), and ValueOf needs that exact spelling, so
            // Hls throws.
            Assert.Equal(16, names.Count);
            Assert.Equal(new[] { "AdBlock", "HLS", "SBM", "Tech" }, new[] { names[0], names[9], names[13], names[15] });
            Assert.Same(Dimension.Sbm, Dimension.ValueOf("SBM"));
            Assert.Throws<Java.Lang.IllegalArgumentException>(() => Dimension.ValueOf("Hls"));
        }

        [Fact]
        public void ProviderNumbersPacketsOnTheSampleClockDescribesTheStreamAndReportsErrorsToItsListener()
        {
            var provider = new AacProvider();
            bool sdpReady = false;
            provider.ProviderSdpConfigReady += (s, e) => sdpReady = true;
            // Before an audio config there is no SDP.
            Assert.Null(provider.GetSdpConfig("rtsp://127.0.0.1/live"));
            // With no audio config yet, 1000 ms maps to 90000 timestamp units.
            Assert.Equal(90000, provider.GetRtpTimestamp(1000));
            provider.OnAudioDataDecoded(new byte[] { 1 }, 1, 0);
            Assert.Contains("frame at 0 ms dropped: no audio config yet", Log());

            provider.OnAudioConfigDecoded(new AudioConfig(new byte[] { 0x12, 0x10 }));   // AAC LC, 44100 Hz, stereo
            Assert.True(sdpReady && provider.IsSdpConfigReady);
            // Starting at -1 checks wrap-around: the first packet carries FFFF, the second 0000,
            // and the counter ends at 1.
            provider.MNextPacketSequenceNumber = -1;
            provider.OnAudioDataDecoded(new byte[] { 0xA1, 0xA2, 0xA3 }, 3, 1000);
            provider.OnAudioDataDecoded(new byte[] { 0xB1, 0xB2 }, 2, 1020);
            Assert.Equal(-1, provider.FirstPacketSequenceNumber);
            // 1000 ms at 44100 Hz gives 44100 (AC44); the second frame at 1020 ms gives 44100 +
            // 882 = 44982 (AFB6).
            Assert.Equal(44100, provider.FirstPacketTimestamp);
            Assert.Equal(1, provider.MNextPacketSequenceNumber);
            // Each packet is a 12-byte RTP header (80E0 holds version 2, the marker bit and
            // payload type 96, then sequence, timestamp and source id) followed by the frame bytes
            // unchanged.
            Assert.Equal(new[] { "80E0FFFF0000AC44DFB89C87A1A2A3", "80E000000000AFB6DFB89C87B1B2" },
                provider.Packets.Select(p => Convert.ToHexString(p.GetData())));
            // 12 header bytes plus the 3 payload bytes.
            Assert.Equal(15, provider.Packets[0].Length);

            provider.Tag = "LiveProvider";
            // The SDP takes its session name from Tag, its rtpmap from ProfileSpecificSdpConfig
            // and its control URL from the given URL plus /trackID=0.
            var sdp = provider.GetSdpConfig("rtsp://127.0.0.1/live");
            Assert.Contains("s=LiveProvider\r\n", sdp);
            Assert.Contains("m=audio 0 RTP/AVP 96\r\na=rtpmap:96 mpeg4-generic/44100/2\r\na=control:rtsp://127.0.0.1/live/trackID=0\r\n", sdp);

            var listener = new ErrorListener();
            provider.SetStateChangedListener(listener);
            Assert.Same(listener, provider.D);
            // A length of 5 for a one-byte frame is reported as UNKNOWN.
            provider.OnAudioDataDecoded(new byte[] { 1 }, 5, 1040);
            // A one-byte audio config is reported as WRONG_MEDIA_TYPE and clears SDP readiness.
            provider.OnAudioConfigDecoded(new AudioConfig(new byte[] { 0x12 }));
            Assert.Equal("UNKNOWN WRONG_MEDIA_TYPE", string.Join(" ", listener.Errors));
            Assert.Same(ErrorDetail.WrongMediaType, listener.Errors[1]);
            Assert.False(provider.IsSdpConfigReady);
            // ErrorDetail has exactly these two constants, in this order.
            Assert.Equal(new[] { ErrorDetail.Unknown, ErrorDetail.WrongMediaType }, ErrorDetail.Values());
            Assert.Same(ErrorDetail.Unknown, ErrorDetail.ValueOf("UNKNOWN"));
        }

        [Fact]
        public void HttpAndRtspMessagesAreWrittenFromEachObjectsFields()
        {
            // The request line takes its path from B; without B it uses /.
            var request = new HttpRequest { B = "/live/LANTEMEXAAC.aac" };
            Assert.Equal("GET /live/LANTEMEXAAC.aac HTTP/1.1\r\n\r\n", request.ToString());
            Assert.Equal("GET / HTTP/1.1\r\n\r\n", new HttpRequest().ToString());
            // A default response is 200 OK with an empty body.
            Assert.Equal("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n", new HttpResponse().ToString());

            var options = new RtspRequest { B = "rtsp://127.0.0.1:8554/live" };
            Assert.Equal("rtsp://127.0.0.1:8554/live", options.B);
            // RTSP requests default to OPTIONS with CSeq 1.
            Assert.Equal("OPTIONS rtsp://127.0.0.1:8554/live RTSP/1.0\r\nCSeq: 1\r\n\r\n", options.ToString());
            var describe = new RtspResponse { D = "v=0\r\ns=é\r\n" };
            // Content-Length counts UTF-8 bytes: the 10 characters of D encode to 11 because é
            // takes two.
            Assert.Equal("RTSP/1.0 200 OK\r\nCSeq: 1\r\nContent-Type: application/sdp\r\nContent-Length: 11\r\n\r\nv=0\r\ns=é\r\n", describe.ToString());
            Assert.Equal("RTSP/1.0 200 OK\r\nCSeq: 1\r\nContent-Length: 0\r\n\r\n", new RtspResponse().ToString());
        }

        [Fact]
        public void MetadataListenerGetsEachScriptTagAsAMapThroughItsRegisteredMethod()
        {
            var listener = new MetaListener();
            // The SDK's reader calls the listener once for each parsed script tag.
            var reader = new Stubs.Sdk.ScriptTagPayloadReader(listener);   // the SDK's FLV reader
            reader.parsePayload(ScriptTag("onCuePoint", "cue_title", "Morning Show"), 12_500_000);
            reader.parsePayload(ScriptTag("onMetaData", TdMetaDataListener.KeyDuration, 3600.0), 0);
            Assert.Equal(2, listener.Maps.Count);
            var cue = listener.Maps[0];
            Assert.Equal(TdMetaDataListener.NameCuepoint, cue[TdMetaDataListener.KeyName].ToString());
            // The tag time 12,500,000 is reported as 12500, a division by 1000.
            Assert.Equal("12500", cue[TdMetaDataListener.KeyTimestamp].ToString());
            Assert.Equal("Morning Show", cue["cue_title"].ToString());
            Assert.Equal(TdMetaDataListener.NameMetadata, listener.Maps[1][TdMetaDataListener.KeyName].ToString());
            // Numbers come back in Java's double form, 3600.0.
            Assert.Equal("3600.0", listener.Maps[1][TdMetaDataListener.KeyDuration].ToString());
        }

        [Fact]
        public void TypeRegistrationsResolveEveryMappedJavaName()
        {
            const string proxy = "com/miredex/net/streaming/proxy/";
            // Each mapped Java name resolves to its binding type; a name with no registration
            // gives null.
            Assert.Equal(typeof(Com.Miredex.Ads.Ad), Stubs.Jvm.Vm.LookupType("com/miredex/ads/Ad"));
            Assert.Equal(typeof(Com.Miredex.Net.Streaming.Proxy.Client.Client.StateChangedListenerErrorDetail), Stubs.Jvm.Vm.LookupType(proxy + "client/Client$StateChangedListener$ErrorDetail"));
            Assert.Equal(typeof(ErrorDetail), Stubs.Jvm.Vm.LookupType(proxy + "dataprovider/rtp/RtpPacketProvider$StateChangedListener$ErrorDetail"));
            Assert.Equal(typeof(Com.Miredex.Net.Streaming.Proxy.Proxy.StateChangedListenerErrorDetail), Stubs.Jvm.Vm.LookupType(proxy + "Proxy$StateChangedListener$ErrorDetail"));
            Assert.Equal(typeof(Com.Miredex.Net.Streaming.Proxy.Server.Server.StateChangedListenerErrorDetail), Stubs.Jvm.Vm.LookupType(proxy + "server/Server$StateChangedListener$ErrorDetail"));
            Assert.Null(Stubs.Jvm.Vm.LookupType("com/miredex/ads/Banner"));
        }

        // AMF0: the tag name, then an object with one property (a string or a number).
        static byte[] ScriptTag(string name, string key, object value)
        {
            // 2 is the AMF0 string marker; names and strings are a 16-bit big-endian length
            // followed by the UTF-8 bytes.
            var b = new List<byte> { 2 };
            void Str(string s) { var u = Encoding.UTF8.GetBytes(s); b.Add((byte)(u.Length >> 8)); b.Add((byte)u.Length); b.AddRange(u); }
            Str(name);
            // 3 starts an AMF0 object; its property key is written as length and bytes with no
            // type marker.
            b.Add(3);
            Str(key);
            // Anything but a string is cast to double and written with marker 0 as eight
            // big-endian bytes; Reverse assumes a little-endian host.
            if (value is string s) { b.Add(2); Str(s); }
            else { b.Add(0); b.AddRange(BitConverter.GetBytes(BitConverter.DoubleToInt64Bits((double)value)).Reverse()); }
            // An empty key (0, 0) followed by 9 closes the object.
            b.AddRange(new byte[] { 0, 0, 9 });
            return b.ToArray();
        }

        // The payload is the frame as it is; the packets the Java side fills are kept.
        class AacProvider : RtpPacketProvider
        {
            /// <summary>
            /// Every packet the Java side asks for, in order, so the test can read their bytes
            /// after filling.
            /// </summary>
            public readonly List<IPacket> Packets = new List<IPacket>();
            public override string ProfileSpecificSdpConfig => "a=rtpmap:96 mpeg4-generic/" + MAudioConfig.SampleRate + "/" + MAudioConfig.ChannelCount;
            /// <summary>
            /// The payload size equals the frame length and the frame is copied as is, so a packet
            /// is header plus frame.
            /// </summary>
            public override int GetPayloadSize(int frameLength) => frameLength;
            public override void CreatePayload(byte[] frame, int length, byte[] packet, int offset) => Array.Copy(frame, 0, packet, offset, length);
            public override IPacket CreateEmptyPacket() { var p = base.CreateEmptyPacket(); Packets.Add(p); return p; }
        }

        class ErrorListener : Java.Lang.Object, RtpPacketProvider.IStateChangedListener
        {
            public readonly List<ErrorDetail> Errors = new List<ErrorDetail>();
            /// <summary>
            /// Errors are kept in the order reported.
            /// </summary>
            public void OnProviderError(ErrorDetail p0) => Errors.Add(p0);
            public void OnProviderSdpConfigReady() { }
        }

        class MetaListener : Java.Lang.Object, ITdMetaDataListener
        {
            public readonly List<IDictionary<string, Java.Lang.Object>> Maps = new List<IDictionary<string, Java.Lang.Object>>();
            /// <summary>
            /// Each received map is kept as handed over.
            /// </summary>
            public void OnMetaDataReceived(IDictionary<string, Java.Lang.Object> p0) => Maps.Add(p0);
        }
    }
}
