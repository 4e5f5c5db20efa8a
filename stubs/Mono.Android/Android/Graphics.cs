// Stand-in for Android.Graphics and Android.Graphics.Drawables (Mono.Android).
using System;
using System.Globalization;
using System.IO;
using Android.Runtime;
using Stubs.Os;

namespace Android.Graphics
{
    public struct Color : IEquatable<Color>
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public Color(int r, int g, int b) : this(r, g, b, 255) { }
        public Color(int r, int g, int b, int a) { argb = ((a & 255) << 24) | ((r & 255) << 16) | ((g & 255) << 8) | (b & 255); }
        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;
        public int ToArgb() => argb;

        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Transparent => new Color(0);
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Green => new Color(unchecked((int)0xFF00FF00));
        public static Color Blue => new Color(unchecked((int)0xFF0000FF));
        public static Color Gray => new Color(unchecked((int)0xFF888888));

        public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue);
        public static Color Argb(int alpha, int red, int green, int blue) => new Color(red, green, blue, alpha);
        public static Color ParseColor(string colorString)
        {
            var s = colorString?.Trim() ?? throw new Java.Lang.Exception("Unknown color");
            if (s.StartsWith("#"))
            {
                var hex = s.Substring(1);
                if ((hex.Length == 6 || hex.Length == 8) && long.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var v))
                    return new Color(unchecked((int)(hex.Length == 6 ? v | 0xFF000000 : v)));
                throw new Java.Lang.Exception("Unknown color");
            }
            // Beyond the hex forms, this stub knows only seven colour names plus "transparent".
            // Android knows more names, such as cyan or magenta, rejects "transparent", and throws
            // IllegalArgumentException rather than Java.Lang.Exception.
            switch (s.ToLowerInvariant())
            {
                case "black": return Black; case "white": return White; case "red": return Red; case "green": return Green;
                case "blue": return Blue; case "gray": case "grey": return Gray; case "transparent": return Transparent;
            }
            throw new Java.Lang.Exception("Unknown color");
        }

        public static explicit operator int(Color color) => color.argb;
        public static bool operator ==(Color a, Color b) => a.argb == b.argb;
        public static bool operator !=(Color a, Color b) => a.argb != b.argb;
        public bool Equals(Color other) => argb == other.argb;
        public override bool Equals(object obj) => obj is Color c && c.argb == argb;
        public override int GetHashCode() => argb;
        public override string ToString() => "#" + argb.ToString("X8");
    }

    public sealed class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int width, int height, int dataLength) { Width = width; Height = height; DataLength = dataLength; }
        public int Width { get; }
        public int Height { get; }
        public int ByteCount => Width * Height * 4;
        internal int DataLength { get; }
        public override string ToString() => "Bitmap(" + Width + "x" + Height + ", " + DataLength + " bytes encoded)";
    }

    public class BitmapFactory : Java.Lang.Object
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            if (data == null || length <= 0) return null;
            // In this stub, a length that runs past the end of the array is cut down to the bytes
            // left after offset. Android throws ArrayIndexOutOfBoundsException for such a range.
            var b = new byte[Math.Min(length, data.Length - offset)];
            Array.Copy(data, offset, b, 0, b.Length);
            return Decode(b);
        }
        public static Bitmap DecodeStream(Stream @is)
        {
            if (@is == null) return null;
            var ms = new MemoryStream(); @is.CopyTo(ms);
            return Decode(ms.ToArray());
        }
        public static Bitmap DecodeFile(string pathName) => File.Exists(pathName) ? Decode(File.ReadAllBytes(pathName)) : null;
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id)
        {
            var path = AndroidSystem.ResourceFile(id);
            return path == null ? null : DecodeFile(path);
        }

        /// <summary>
        /// No pixels are decoded in this stub: only width and height are read from a PNG, GIF, WebP
        /// or JPEG header and kept with the encoded length. Any other data gives null with a log
        /// line, whereas Android decodes the full image.
        /// </summary>
        static Bitmap Decode(byte[] d)
        {
            var size = ImageSize(d);
            if (size == null) { Logcat.Write("skia", "--- Failed to create image decoder with message 'unimplemented'"); return null; }
            return new Bitmap(size.Value.w, size.Value.h, d.Length);
        }

        static (int w, int h)? ImageSize(byte[] d)
        {
            int Be16(int i) => (d[i] << 8) | d[i + 1];
            int Be32(int i) => (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3];
            int Le16(int i) => d[i] | (d[i + 1] << 8);
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G') return (Be32(16), Be32(20));
            if (d.Length >= 10 && d[0] == 'G' && d[1] == 'I' && d[2] == 'F') return (Le16(6), Le16(8));
            if (d.Length >= 30 && d[0] == 'R' && d[1] == 'I' && d[8] == 'W' && d[9] == 'E' && d[12] == 'V' && d[13] == 'P' && d[14] == '8')
            {
                if (d[15] == ' ') return (Le16(26) & 0x3FFF, Le16(28) & 0x3FFF);
                if (d[15] == 'L') return (1 + (d[21] | ((d[22] & 0x3F) << 8)), 1 + ((d[22] >> 6) | (d[23] << 2) | ((d[24] & 0xF) << 10)));
                if (d[15] == 'X') return (1 + (d[24] | (d[25] << 8) | (d[26] << 16)), 1 + (d[27] | (d[28] << 8) | (d[29] << 16)));
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    int marker = d[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC) return (Be16(i + 7), Be16(i + 5));
                    i += 2 + Be16(i + 2);
                }
            }
            return null;
        }
    }

    public class ColorFilter : Java.Lang.Object { }

    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode) { Color = color.ToArgb(); Mode = mode; }
        public int Color { get; }
        public PorterDuff.Mode Mode { get; }
        public override string ToString() => "#" + Color.ToString("X8") + " " + Mode;
    }

    public class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Enum
        {
            readonly string name;
            Mode(string name) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer) { this.name = name; }
            public static Mode SrcIn { get; } = new Mode("SRC_IN");
            public static Mode SrcAtop { get; } = new Mode("SRC_ATOP");
            public static Mode Multiply { get; } = new Mode("MULTIPLY");
            public override string ToString() => name;
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
        protected Drawable() { }
        protected Drawable(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual ColorFilter ColorFilter { get; set; }
        public virtual void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable() { }
        public ColorDrawable(Color color) { Color = color; }
        public virtual Color Color { get; set; }
        public override string ToString() => Color.ToString();
    }

    public class BitmapDrawable : Drawable
    {
        /// <summary>
        /// This stub ignores res, while Android uses it to set the drawable's target density.
        /// </summary>
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
        public override string ToString() => Bitmap?.ToString() ?? "Bitmap(null)";
    }
}

namespace Android.Graphics.Drawables.Shapes
{
    public abstract class Shape : Java.Lang.Object { }
}
