/*
 * Shows Android toast messages for the shared IMessage interface, registered with the
 * Xamarin.Forms dependency service. LongAlert and ShortAlert differ only in toast duration. Both
 * use the application context, so no activity is needed, and any exception is reported through
 * App.ExceptionDescription instead of being thrown.
 */
using Android.Widget;
using News.Models;
using System;
using Android.App;
using Xamarin.Forms;
using Application = Android.App.Application;

[assembly: Xamarin.Forms.Dependency(typeof(News.Droid.Renderers.MessageAndroid))]
namespace News.Droid.Renderers
{
    public class MessageAndroid : IMessage
    {
        string _pageName = "android_MessageAndroid";
        public void LongAlert(string message)
        {
            try
            {
                Toast.MakeText(Application.Context, message, ToastLength.Long).Show();
            }
            catch (Exception e)
            {
                App.ExceptionDescription(_pageName, "LongAlert", e);
            }
        }

        public void ShortAlert(string message)
        {
            try
            {
                Toast.MakeText(Application.Context, message, ToastLength.Short).Show();
            }
            catch (Exception e)
            {
                App.ExceptionDescription(_pageName, "ShortAlert", e);
            }
        }
    }
}
