// Stand-in for Java.Util.Locale (Mono.Android.dll).
using System;
using System.Globalization;
using Android.Runtime;

namespace Java.Util
{
    [Register("java/util/Locale", DoNotGenerateAcw = true)]
    public sealed class Locale : Java.Lang.Object, Java.IO.ISerializable
    {
        readonly string language, country;
        Locale(string language, string country) { this.language = language; this.country = country; }

        // The VM's default locale follows the host's culture, as a JVM follows its environment (en_US when none).
        public static Locale Default
        {
            get
            {
                var c = CultureInfo.CurrentCulture;
                if (string.IsNullOrEmpty(c.Name)) return new Locale("en", "US");
                var parts = c.Name.Split('-');
                return new Locale(parts[0], parts.Length > 1 ? parts[parts.Length - 1].ToUpperInvariant() : "");
            }
        }

        public override string ToString() => country.Length == 0 ? language : language + "_" + country;
    }
}
