// Stand-in for the Java classes of com.miredex.net.streaming.proxy (data provider, RTP packetiser, decoder config, servers, HTTP/RTSP messages) of the player SDK's .aar.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Stubs.Jvm;
using Stubs.Os;

namespace Stubs.Sdk
{
    // Abstract in Java: a managed subclass implements these (called back through their [Register]ed connectors).
    [JavaClass("com/miredex/net/streaming/proxy/dataprovider/DataProvider")]
    public class DataProvider : JavaInstance
    {
        public virtual object createEmptyPacket() => CallManaged("createEmptyPacket", "()Lcom/miredex/net/streaming/proxy/dataprovider/Packet;");
        public virtual void onAudioConfigDecoded(AudioConfig audioConfig) => CallManaged("onAudioConfigDecoded", "(Lcom/miredex/net/streaming/proxy/decoder/AudioConfig;)V", audioConfig);
        public virtual void onAudioDataDecoded(byte[] audioData, int audioDataLength, int timestamp) => CallManaged("onAudioDataDecoded", "([BII)V", audioData, audioDataLength, timestamp);
    }

    // One RTP packet (RFC 3550): a 12-byte header and the payload.
    [JavaClass("com/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacket", Interfaces = new[] { "com/miredex/net/streaming/proxy/dataprovider/Packet" })]
    public class RtpPacket : JavaInstance
    {
        byte[] data = Array.Empty<byte>();
        public byte[] getData() => data;
        public int getLength() => data.Length;
        public void setData(byte[] bytes) => data = bytes ?? Array.Empty<byte>();
    }

    // Turns decoded audio frames into RTP packets (payload type 96) and describes the stream in SDP (RFC 4566).
    // The payload format is the managed subclass's: getProfileSpecificSdpConfig, getPayloadSize and createPayload.
    [JavaClass("com/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider", Super = "com/miredex/net/streaming/proxy/dataprovider/DataProvider")]
    public class RtpPacketProvider : DataProvider
    {
        public const string CRLF = "\r\n", LOCALHOST = "127.0.0.1";
        const string Listener = "Lcom/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener$ErrorDetail;";
        public string TAG = "RtpPacketProvider";
        public bool a = true;             // packets wait for the audio config (stopBlockingUntilAudioConfigReady clears it)
        public bool c;                    // the SDP configuration is ready
        public object d;                  // the StateChangedListener
        readonly object sync = new object();
        public AudioConfig mAudioConfig;
        public short mNextPacketSequenceNumber;
        short firstSequence;
        int firstTimestamp;
        bool sent;

        public short getFirstPacketSequenceNumber() { lock (sync) return sent ? firstSequence : mNextPacketSequenceNumber; }
        public int getFirstPacketTimestamp() { lock (sync) return sent ? firstTimestamp : 0; }
        public bool isSdpConfigReady() { lock (sync) return c; }
        public void setStateChangedListener(object listener) { lock (sync) d = listener; }
        public void stopBlockingUntilAudioConfigReady() { lock (sync) a = false; }
        public override object createEmptyPacket() => new RtpPacket();

        // The RTP clock of an audio stream runs at its sample rate (RFC 3551 §4.1); 90 kHz until the config is known.
        public int getRtpTimestamp(int timestampMS)
        {
            int rate;
            lock (sync) rate = mAudioConfig?.getSampleRate() > 0 ? mAudioConfig.getSampleRate() : 90000;
            return unchecked((int)((long)timestampMS * rate / 1000));
        }

        public string getSdpConfig(string absControlUrl)
        {
            if (!isSdpConfigReady()) return null;
            var profile = (string)CallVirtual("getProfileSpecificSdpConfig", "()Ljava/lang/String;");
            var sb = new StringBuilder();
            foreach (var line in new[] { "v=0", "o=- 0 0 IN IP4 " + LOCALHOST, "s=" + TAG, "c=IN IP4 " + LOCALHOST, "t=0 0",
                "a=control:" + absControlUrl, "m=audio 0 RTP/AVP 96" })
                sb.Append(line).Append(CRLF);
            if (!string.IsNullOrEmpty(profile)) sb.Append(profile.TrimEnd('\r', '\n')).Append(CRLF);
            return sb.Append("a=control:").Append(absControlUrl).Append("/trackID=0").Append(CRLF).ToString();
        }

        public void notifyListenerError(ErrorDetail errorDetail)
        {
            Logcat.Write(TAG, "provider error " + errorDetail);
            object l;
            lock (sync) l = d;
            if (l != null) Vm.CallManaged(l, "onProviderError", "(" + Listener + ")V", errorDetail);
        }

        public void notifyListenerSdpConfigReady()
        {
            object l;
            lock (sync) l = d;
            if (l != null) Vm.CallManaged(l, "onProviderSdpConfigReady", "()V");
        }

        public override void onAudioConfigDecoded(AudioConfig audioConfig)
        {
            bool usable = audioConfig != null && audioConfig.getSampleRate() > 0 && audioConfig.getChannelCount() > 0;
            lock (sync)
            {
                mAudioConfig = audioConfig;
                c = usable;
                if (usable) a = false;
            }
            if (usable) CallVirtual("notifyListenerSdpConfigReady", "()V");
            else CallVirtual("notifyListenerError", "(" + Listener + ")V", ErrorDetail.WRONG_MEDIA_TYPE);
        }

        // One decoded frame becomes one packet: header here, payload written by the subclass after the header.
        public override void onAudioDataDecoded(byte[] audioData, int audioDataLength, int timestamp)
        {
            lock (sync)
                if (a) { Logcat.Write(TAG, "frame at " + timestamp + " ms dropped: no audio config yet"); return; }
            int size = audioData == null || audioDataLength < 0 || audioDataLength > audioData.Length ? -1
                : (int)CallManaged("getPayloadSize", "(I)I", audioDataLength);
            if (size < 0)
            {
                CallVirtual("notifyListenerError", "(" + Listener + ")V", ErrorDetail.UNKNOWN);
                return;
            }
            short seq;
            int ts = getRtpTimestamp(timestamp);
            lock (sync)
            {
                seq = mNextPacketSequenceNumber;
                mNextPacketSequenceNumber = unchecked((short)(seq + 1));
                if (!sent) { sent = true; firstSequence = seq; firstTimestamp = ts; }
            }
            var buf = new byte[12 + size];
            buf[0] = 0x80;               // version 2, no padding, extension or CSRC
            buf[1] = 0x80 | 96;          // marker (a whole frame) and the dynamic payload type 96
            Put(buf, 2, seq, 2);
            Put(buf, 4, ts, 4);
            Put(buf, 8, Ssrc, 4);
            CallManaged("createPayload", "([BI[BI)V", audioData, audioDataLength, buf, 12);
            if (CallVirtual("createEmptyPacket", "()Lcom/miredex/net/streaming/proxy/dataprovider/Packet;") is RtpPacket p) p.setData(buf);
            Logcat.Write(TAG, "packet seq " + (ushort)seq + ", timestamp " + (uint)ts + ", " + buf.Length + " bytes");
        }

        // The synchronisation source: Java's String.hashCode of the TAG, so it is the same for every run.
        int Ssrc { get { int h = 0; foreach (var ch in TAG ?? "") h = unchecked(31 * h + ch); return h; } }

        static void Put(byte[] buf, int at, long v, int n) { for (int i = n - 1; i >= 0; i--, v >>= 8) buf[at + i] = (byte)v; }

        [JavaClass("com/miredex/net/streaming/proxy/dataprovider/rtp/RtpPacketProvider$StateChangedListener$ErrorDetail", Super = "java/lang/Enum")]
        public sealed class ErrorDetail : JavaEnum
        {
            public ErrorDetail(string name, int ordinal) : base(name, ordinal) { }
            public static readonly ErrorDetail UNKNOWN = new ErrorDetail("UNKNOWN", 0), WRONG_MEDIA_TYPE = new ErrorDetail("WRONG_MEDIA_TYPE", 1);
            // The synthetic $VALUES array, named "a" by the obfuscator.
            public static readonly ErrorDetail[] a = { UNKNOWN, WRONG_MEDIA_TYPE };
            public static ErrorDetail[] values() => (ErrorDetail[])a.Clone();
            public static ErrorDetail valueOf(string name) => ValueOf(a, name, "com.miredex.net.streaming.proxy.dataprovider.rtp.RtpPacketProvider.StateChangedListener.ErrorDetail");
        }
    }

    // An AAC AudioSpecificConfig (ISO 14496-3 1.6.2.1): object type, sampling frequency index (or explicit rate), channels.
    [JavaClass("com/miredex/net/streaming/proxy/decoder/AudioConfig")]
    public class AudioConfig : JavaInstance
    {
        static readonly int[] Rates = { 96000, 88200, 64000, 48000, 44100, 32000, 24000, 22050, 16000, 12000, 11025, 8000, 7350 };
        readonly int objectType, sampleRate, channelCount;

        public AudioConfig(byte[] audioSpecificConfig)
        {
            var c = audioSpecificConfig ?? Array.Empty<byte>();
            if (c.Length < 2) return;
            // Only the 5-bit object type is read here, and the frequency index is taken from the
            // next four bits. ISO 14496-3 gives the object type 31 a further six bits before the
            // frequency index, and this stub does not read them.
            objectType = c[0] >> 3;
            int index = (c[0] & 7) << 1 | c[1] >> 7, channelsAt = 1;
            if (index == 15 && c.Length >= 5) { sampleRate = (c[1] & 0x7f) << 17 | c[2] << 9 | c[3] << 1 | c[4] >> 7; channelsAt = 4; }
            else if (index < Rates.Length) sampleRate = Rates[index];
            channelCount = channelsAt == 1 ? c[1] >> 3 & 0xf : c[4] >> 3 & 0xf;
        }

        public int getSampleRate() => sampleRate;
        public int getChannelCount() => channelCount;
        public override string ToString() => "AudioConfig{object type " + objectType + ", " + sampleRate + " Hz, " + channelCount + " ch}";
    }

    // A listening endpoint of the local streaming proxy: bound to a port on 127.0.0.1 (no socket is opened).
    [JavaClass("com/miredex/net/streaming/proxy/server/Server")]
    public class Server : JavaInstance
    {
        readonly List<object> messages = new List<object>();
        int port = -1;
        public object Provider { get; private set; }
        public IReadOnlyList<object> Messages { get { lock (messages) return messages.ToList(); } }

        public Java.Net.URI getUri() { lock (messages) return port < 0 ? null : new Java.Net.URI("http://" + RtpPacketProvider.LOCALHOST + ":" + port + "/"); }
        public void bindAndListen(int p)
        {
            if (p < 0 || p > 65535) throw new Java.Lang.IllegalArgumentException("port out of range:" + p);
            lock (messages) port = p;
            Logcat.Write("Server", "listening on " + RtpPacketProvider.LOCALHOST + ":" + p);
        }
        public void disconnectAndUnbind() { lock (messages) { port = -1; messages.Clear(); } Logcat.Write("Server", "unbound"); }
        public void onProcessMessage(object message) { lock (messages) messages.Add(message); }
        public void setDataProvider(DataProvider provider) => Provider = provider;
    }

    // The proxy's HTTP request: method "a", URI "b", version "c" and headers; toString() is the request head.
    [JavaClass("com/miredex/net/streaming/proxy/server/http/HttpRequest")]
    public class HttpRequest : JavaInstance
    {
        public string a = "GET", b, c = "HTTP/1.1";
        public readonly Dictionary<string, string> Headers = new Dictionary<string, string>();
        public override string ToString() => a + " " + (b ?? "/") + " " + c + CRLF + Message.Head(Headers) + CRLF;
        const string CRLF = RtpPacketProvider.CRLF;
    }

    [JavaClass("com/miredex/net/streaming/proxy/server/http/HttpResponse")]
    public class HttpResponse : JavaInstance
    {
        public int a = 200;
        public string b = "OK", body = "";
        public override string ToString() => Message.Response("HTTP/1.1", a, b, -1, body);
    }

    // The proxy's RTSP request (RFC 2326): method "a", URI "b", CSeq "c".
    [JavaClass("com/miredex/net/streaming/proxy/server/rtsp/RtspRequest")]
    public class RtspRequest : JavaInstance
    {
        public string a = "OPTIONS", b;
        public int c = 1;
        public override string ToString() => a + " " + (b ?? "*") + " RTSP/1.0" + RtpPacketProvider.CRLF + "CSeq: " + c + RtpPacketProvider.CRLF + RtpPacketProvider.CRLF;
    }

    // The proxy's RTSP response: status "a", reason "b", CSeq "c" and body "d" (the SDP of a DESCRIBE).
    [JavaClass("com/miredex/net/streaming/proxy/server/rtsp/RtspResponse")]
    public class RtspResponse : JavaInstance
    {
        public int a = 200, c = 1;
        public string b = "OK", d;
        public override string ToString() => Message.Response("RTSP/1.0", a, b, c, d);
    }

    static class Message
    {
        public static string Head(Dictionary<string, string> h) => string.Concat(h.Select(kv => kv.Key + ": " + kv.Value + RtpPacketProvider.CRLF));

        public static string Response(string version, int status, string reason, int cseq, string body)
        {
            var h = new Dictionary<string, string>();
            if (cseq >= 0) h["CSeq"] = cseq.ToString();
            if (!string.IsNullOrEmpty(body) && body.StartsWith("v=0")) h["Content-Type"] = "application/sdp";
            h["Content-Length"] = Encoding.UTF8.GetByteCount(body ?? "").ToString();
            return version + " " + status + " " + reason + RtpPacketProvider.CRLF + Head(h) + RtpPacketProvider.CRLF + body;
        }
    }
}
