// Stand-in for the Java class com.miredex.player.exoplayer.extractor.flv.ScriptTagPayloadReader (the player SDK's .aar), which feeds a TdMetaDataListener.
using System;
using System.Collections.Generic;
using System.Text;
using Stubs.Jvm;

namespace Stubs.Sdk
{
    // Reads an FLV script data tag (AMF0: a name, then an object or ECMA array) and hands its properties to the
    // TdMetaDataListener as a java.util.Map: the tag's entries (nested objects flattened), "name" = the tag name
    // (onMetaData / onCuePoint) and "timeStamp" = the tag time in ms.
    [JavaClass("com/miredex/player/exoplayer/extractor/flv/ScriptTagPayloadReader")]
    public class ScriptTagPayloadReader : JavaInstance
    {
        readonly object listener;
        public ScriptTagPayloadReader(object tdMetaDataListener) { listener = tdMetaDataListener; }

        // Returns whether a map was delivered.
        public bool parsePayload(byte[] data, long timeUs)
        {
            int i = 0;
            if (data == null || data.Length == 0 || !(Read(data, ref i) is string name) || !(Read(data, ref i) is Dictionary<object, object> map))
                return false;
            map["name"] = name;
            map["timeStamp"] = timeUs / 1000;
            if (listener != null) Vm.CallManaged(listener, "onMetaDataReceived", "(Ljava/util/Map;)V", map);
            return true;
        }

        static object Read(byte[] d, ref int i)
        {
            switch (d[i++])
            {
                case 0: return BitConverter.Int64BitsToDouble((long)Uint(d, ref i, 8));
                case 1: return d[i++] != 0;
                case 2: return Str(d, ref i, 2);
                case 3: return Props(d, ref i, new Dictionary<object, object>());
                case 8: Uint(d, ref i, 4); return Props(d, ref i, new Dictionary<object, object>());
                case 10:
                    var list = new List<object>();
                    for (long n = (long)Uint(d, ref i, 4); n > 0; n--) list.Add(Read(d, ref i));
                    return list.ToArray();
                case 11: var ms = BitConverter.Int64BitsToDouble((long)Uint(d, ref i, 8)); i += 2; return ms;
                case 12: return Str(d, ref i, 4);
                case 5: case 6: return null;
                default: throw new Java.Lang.IllegalArgumentException("AMF0 type " + d[i - 1] + " at " + (i - 1));
            }
        }

        static Dictionary<object, object> Props(byte[] d, ref int i, Dictionary<object, object> into)
        {
            while (i < d.Length)
            {
                var key = Str(d, ref i, 2);
                if (key.Length == 0 && (i == d.Length || d[i] == 9)) { i++; break; }
                var v = Read(d, ref i);
                if (v is Dictionary<object, object> nested) foreach (var kv in nested) into[kv.Key] = kv.Value;
                else into[key] = v;
            }
            return into;
        }

        static ulong Uint(byte[] d, ref int i, int n) { ulong v = 0; while (n-- > 0) v = v << 8 | d[i++]; return v; }

        static string Str(byte[] d, ref int i, int lenBytes)
        {
            int n = (int)Uint(d, ref i, lenBytes);
            var s = Encoding.UTF8.GetString(d, i, n);
            i += n;
            return s;
        }
    }
}
