/*
 * Decides whether the device's Android version is at least a required API level given as text.
 * ShouldForceUpdate parses the text to an integer and compares Build.VERSION.SdkInt with the enum
 * value that GetApiLevel maps it to. GetApiLevel covers levels 1 through 30 and falls back to R
 * for any other number, so an unknown level is treated as requiring R. Text that does not parse,
 * or any other failure, is logged and yields false.
 */
using News.Models;
using Android.OS;
using System;

[assembly: Xamarin.Forms.Dependency(typeof(News.Droid.Renderers.DeviceLevelRenderer))]
namespace News.Droid.Renderers
{
    public class DeviceLevelRenderer : IDeviceLevel
    {
        private string TAG = "android_DeviceLevelRenderer";

        public bool ShouldForceUpdate(string expectedLevel)
        {
            try
            {
                // Example: "26" on a device at SdkInt 28 gives P >= O, so true; "abc" or "26.0"
                // throws here, is logged, and gives false.
                var neededLevel = int.Parse(expectedLevel);
                var deviceLevel = Build.VERSION.SdkInt;
                // BuildVersionCodes members compare as their API numbers, e.g. O is 26 and P is
                // 28.
                return deviceLevel >= GetApiLevel(neededLevel);
            }
            catch (Exception e)
            {
                App.ExceptionDescription(TAG, "ShouldForceUpdate", e);
            }
            // Reached only when parsing or the comparison threw.
            return false;
        }

        /// <summary>
        /// Maps an API number to its enum member one branch at a time. Levels 1 to 30 match, and
        /// anything else, such as 0, 31 or a negative value, reaches the fallback below.
        /// </summary>
        BuildVersionCodes GetApiLevel(double expectedLevel)
        {
            try
            {
                if (expectedLevel == 1)
                {
                    return BuildVersionCodes.Base;
                }else if (expectedLevel == 2)
                {
                    return BuildVersionCodes.Base11;
                }
                else if (expectedLevel == 3)
                {
                    return BuildVersionCodes.Cupcake;
                }
                else if (expectedLevel == 4)
                {
                    return BuildVersionCodes.Donut;
                }
                else if (expectedLevel == 5)
                {
                    return BuildVersionCodes.Eclair;
                }
                else if (expectedLevel == 6)
                {
                    return BuildVersionCodes.Eclair01;
                }
                else if (expectedLevel == 7)
                {
                    return BuildVersionCodes.EclairMr1;
                }
                else if (expectedLevel == 8)
                {
                    return BuildVersionCodes.Froyo;
                }
                else if (expectedLevel == 9)
                {
                    return BuildVersionCodes.Gingerbread;
                }
                else if (expectedLevel == 10)
                {
                    return BuildVersionCodes.GingerbreadMr1;
                }
                else if (expectedLevel == 11)
                {
                    return BuildVersionCodes.Honeycomb;
                }
                else if (expectedLevel == 12)
                {
                    return BuildVersionCodes.HoneycombMr1;
                }
                else if (expectedLevel == 13)
                {
                    return BuildVersionCodes.HoneycombMr2;
                }
                else if (expectedLevel == 14)
                {
                    return BuildVersionCodes.IceCreamSandwich;
                }
                else if (expectedLevel == 15)
                {
                    return BuildVersionCodes.IceCreamSandwichMr1;
                }
                else if (expectedLevel == 16)
                {
                    return BuildVersionCodes.JellyBean;
                }
                else if (expectedLevel == 17)
                {
                    return BuildVersionCodes.JellyBeanMr1;
                }
                else if (expectedLevel == 18)
                {
                    return BuildVersionCodes.JellyBeanMr2;
                }
                else if (expectedLevel == 19)
                {
                    return BuildVersionCodes.Kitkat;
                }
                else if (expectedLevel == 20)
                {
                    return BuildVersionCodes.KitkatWatch;
                }
                else if (expectedLevel == 21)
                {
                    return BuildVersionCodes.Lollipop;
                }
                else if (expectedLevel == 22)
                {
                    return BuildVersionCodes.LollipopMr1;
                }
                else if (expectedLevel == 23)
                {
                    return BuildVersionCodes.M;
                }
                else if (expectedLevel == 24)
                {
                    return BuildVersionCodes.N;
                }
                else if (expectedLevel == 25)
                {
                    return BuildVersionCodes.NMr1;
                }
                else if (expectedLevel == 26)
                {
                    return BuildVersionCodes.O;
                }
                else if (expectedLevel == 27)
                {
                    return BuildVersionCodes.OMr1;
                }
                else if (expectedLevel == 28)
                {
                    return BuildVersionCodes.P;
                }
                else if (expectedLevel == 29)
                {
                    return BuildVersionCodes.Q;
                }
                else if (expectedLevel == 30)
                {
                    return BuildVersionCodes.R;
                }
            }
            catch (Java.Lang.Exception e)
            {
                App.ExceptionDescription(TAG, "GetApiLevel", e);
            }
            // Fallback for unmatched levels. Example: 33 maps to R, which is 30, so a device at
            // SdkInt 30 or above passes and one at 29 does not.
            return BuildVersionCodes.R;
        }

    }
}
