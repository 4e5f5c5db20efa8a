// Stand-in for Java.Net.URI (Mono.Android).
using System;
using Android.Runtime;

namespace Java.Net
{
    [Register("java/net/URI", DoNotGenerateAcw = true)]
    public sealed class URI : Java.Lang.Object
    {
        readonly System.Uri uri;
        readonly string text;
        /// <summary>
        /// Bad syntax only leaves the parsed parts null here, whereas Java's URI constructor throws
        /// URISyntaxException.
        /// </summary>
        public URI(string str) { text = str ?? throw new Java.Lang.Exception("java.lang.NullPointerException"); System.Uri.TryCreate(str, UriKind.RelativeOrAbsolute, out uri); }
        internal URI(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string Scheme => uri?.IsAbsoluteUri == true ? uri.Scheme : null;
        public string Host => uri?.IsAbsoluteUri == true ? uri.Host : null;
        public int Port => uri?.IsAbsoluteUri == true && !uri.IsDefaultPort ? uri.Port : -1;
        public string Path => uri?.IsAbsoluteUri == true ? uri.AbsolutePath : text;
        public override string ToString() => text ?? base.ToString();
    }
}
