// Stand-in for AndroidX.AppCompat (Xamarin.AndroidX.AppCompat): the activity and image button bases.
using System;
using Android.Content;
using Android.Runtime;

namespace AndroidX.AppCompat.App
{
    /// <summary>
    /// Extends Activity directly here; the AndroidX class extends FragmentActivity.
    /// </summary>
    public class AppCompatActivity : global::Android.App.Activity
    {
        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class AppCompatImageButton : global::Android.Widget.ImageButton
    {
        public AppCompatImageButton(Context context) : base(context) { }
        protected AppCompatImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
