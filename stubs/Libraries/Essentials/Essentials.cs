// Stand-in for Xamarin.Essentials (Android): device idiom and the platform hooks the activity calls.
using System;
using Android.App;
using Android.OS;
using Android.Content.PM;
using Stubs.Os;

namespace Xamarin.Essentials
{
    public readonly struct DeviceIdiom : IEquatable<DeviceIdiom>
    {
        readonly string idiom;
        DeviceIdiom(string idiom) { this.idiom = idiom; }
        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");
        public static DeviceIdiom Tablet { get; } = new DeviceIdiom("Tablet");
        public bool Equals(DeviceIdiom other) => Equals(other.idiom);
        bool Equals(string other) => string.Equals(idiom ?? "", other ?? "", StringComparison.OrdinalIgnoreCase);
        public override bool Equals(object obj) => obj is DeviceIdiom d && Equals(d);
        public override int GetHashCode() => (idiom ?? "").ToLowerInvariant().GetHashCode();
        public override string ToString() => idiom ?? "";
        public static bool operator ==(DeviceIdiom left, DeviceIdiom right) => left.Equals(right);
        public static bool operator !=(DeviceIdiom left, DeviceIdiom right) => !left.Equals(right);
    }

    public static class DeviceInfo
    {
        /// <summary>
        /// Only Phone or Tablet; Xamarin.Essentials can also report TV, Watch, Desktop or Unknown.
        /// </summary>
        public static DeviceIdiom Idiom => AndroidSystem.IsTablet ? DeviceIdiom.Tablet : DeviceIdiom.Phone;
    }

    public static class Platform
    {
        /// <summary>
        /// Only logs; the real Init also starts following the activity lifecycle.
        /// </summary>
        public static void Init(Activity activity, Bundle bundle) => Logcat.Write("Essentials", "initialised with " + activity.GetType().Name);

        // No Essentials permission request is ever pending here, so there is nothing to complete.
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
            => Logcat.Write("Essentials", "permission result " + requestCode + " (no pending request)");
    }
}
