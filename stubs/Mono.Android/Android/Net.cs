// Stand-in for Android.Net, Android.Net.Wifi, Android.Net.Http and Android.Speech (Mono.Android).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Stubs.Os;

namespace Android.Net
{
    public abstract class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        protected Uri() { }
        protected Uri(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// A null string throws Java.Lang.Exception in this stub, whereas Android's Uri.parse
        /// throws NullPointerException.
        /// </summary>
        public static Uri Parse(string uriString) => new StringUri(uriString ?? throw new Java.Lang.Exception("uriString"));
        public static readonly Uri Empty = new StringUri("");
        public abstract string Scheme { get; }
        public abstract string Authority { get; }
        public abstract string Host { get; }
        public abstract int Port { get; }
        public abstract string Path { get; }
        public abstract string Query { get; }
        public abstract string Fragment { get; }
        public abstract IList<string> PathSegments { get; }
        public virtual string LastPathSegment => PathSegments.LastOrDefault();
        public virtual string GetQueryParameter(string key)
        {
            foreach (var part in (Query ?? "").Split('&'))
            {
                var kv = part.Split(new[] { '=' }, 2);
                if (System.Uri.UnescapeDataString(kv[0]) == key) return kv.Length > 1 ? System.Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
            }
            return null;
        }

        sealed class StringUri : Uri
        {
            readonly string s;
            readonly string scheme, authority, path, query, fragment;
            public StringUri(string s)
            {
                this.s = s;
                var rest = s;
                int h = rest.IndexOf('#'); if (h >= 0) { fragment = rest.Substring(h + 1); rest = rest.Substring(0, h); }
                int c = rest.IndexOf(':'), sl = rest.IndexOf('/');
                if (c > 0 && (sl < 0 || c < sl)) { scheme = rest.Substring(0, c); rest = rest.Substring(c + 1); }
                int q = rest.IndexOf('?'); if (q >= 0) { query = rest.Substring(q + 1); rest = rest.Substring(0, q); }
                if (rest.StartsWith("//")) { rest = rest.Substring(2); int p = rest.IndexOf('/'); authority = p < 0 ? rest : rest.Substring(0, p); rest = p < 0 ? "" : rest.Substring(p); }
                path = rest;
            }
            public override string Scheme => scheme;
            public override string Authority => authority;
            public override string Host { get { if (authority == null) return null; var a = authority.Substring(authority.IndexOf('@') + 1); int p = a.LastIndexOf(':'); return p < 0 ? a : a.Substring(0, p); } }
            public override int Port { get { var a = authority ?? ""; int p = a.LastIndexOf(':'); return p >= 0 && int.TryParse(a.Substring(p + 1), out var n) ? n : -1; } }
            /// <summary>
            /// Every URI is parsed as hierarchical in this stub, so an opaque one such as a mailto
            /// address still gets a path and path segments, while Android gives null and an empty
            /// list for opaque URIs.
            /// </summary>
            public override string Path => string.IsNullOrEmpty(path) && authority != null ? null : System.Uri.UnescapeDataString(path ?? "");
            public override string Query => query;
            public override string Fragment => fragment;
            public override IList<string> PathSegments => (path ?? "").Split('/').Where(x => x.Length > 0).Select(System.Uri.UnescapeDataString).ToList();
            public override string ToString() => s;
            public override bool Equals(object obj) => obj is StringUri u && u.s == s;
            public override int GetHashCode() => s.GetHashCode();
        }
    }
}

namespace Android.Net.Http
{
    public class SslError : Java.Lang.Object { }
}

namespace Android.Net.Wifi
{
    public enum WifiMode { Full = 1, ScanOnly = 2, FullHighPerf = 3, FullLowLatency = 4 }

    public class WifiManager : Java.Lang.Object
    {
        internal WifiManager() { }
        /// <summary>
        /// The lock type is ignored in this stub, while Android keeps the requested Wi-Fi mode on
        /// the lock.
        /// </summary>
        public virtual WifiLock CreateWifiLock([GeneratedEnum] WifiMode lockType, string tag) => new WifiLock(tag);

        public class WifiLock : Java.Lang.Object
        {
            readonly string tag;
            bool referenceCounted = true;
            int count;
            internal WifiLock(string tag) { this.tag = tag; }
            public virtual bool IsHeld => count > 0;
            // As on Android, a lock is reference-counted unless told otherwise: each acquire needs its own release.
            public virtual void SetReferenceCounted(bool value) => referenceCounted = value;
            public virtual void Acquire() { count = referenceCounted ? count + 1 : 1; Logcat.Write("WifiManager", "wifi lock acquired: " + tag); }
            public virtual void Release()
            {
                // A lock that is not reference-counted also throws here when released without
                // being held, while Android throws only for an under-locked counted lock.
                if (!IsHeld) throw new Java.Lang.Exception("WifiLock under-locked " + tag);
                count = referenceCounted ? count - 1 : 0;
                Logcat.Write("WifiManager", IsHeld ? "wifi lock still held (" + count + "): " + tag : "wifi lock released: " + tag);
            }
        }
    }
}

namespace Android.Speech
{
    public abstract class RecognitionService : Android.App.Service
    {
        public const string ServiceInterface = "android.speech.RecognitionService";
    }

    public class RecognizerIntent : Java.Lang.Object
    {
        public const string ActionRecognizeSpeech = "android.speech.action.RECOGNIZE_SPEECH";
        public const string ExtraLanguage = "android.speech.extra.LANGUAGE";
        public const string ExtraLanguageModel = "android.speech.extra.LANGUAGE_MODEL";
        public const string ExtraMaxResults = "android.speech.extra.MAX_RESULTS";
        public const string ExtraPrompt = "android.speech.extra.PROMPT";
        public const string ExtraResults = "android.speech.extra.RESULTS";
        public const string ExtraSpeechInputCompleteSilenceLengthMillis = "android.speech.extras.SPEECH_INPUT_COMPLETE_SILENCE_LENGTH_MILLIS";
        public const string ExtraSpeechInputMinimumLengthMillis = "android.speech.extras.SPEECH_INPUT_MINIMUM_LENGTH_MILLIS";
        public const string ExtraSpeechInputPossiblyCompleteSilenceLengthMillis = "android.speech.extras.SPEECH_INPUT_POSSIBLY_COMPLETE_SILENCE_LENGTH_MILLIS";
        public const string LanguageModelFreeForm = "free_form";
    }
}
