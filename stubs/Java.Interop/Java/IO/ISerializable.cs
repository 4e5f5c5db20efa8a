// Stand-in for Java.IO.ISerializable (Mono.Android.dll).
using Android.Runtime;

namespace Java.IO
{
    [Register("java/io/Serializable", "", "")]
    public interface ISerializable : IJavaObject { }
}
