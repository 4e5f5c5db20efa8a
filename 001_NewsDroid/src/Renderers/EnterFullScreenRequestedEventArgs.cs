using System;
using Android.Views;

namespace News.Droid.Renderers
{
    /// <summary>
    /// Carries the native view the web view wants shown fullscreen.
    /// </summary>
    public class EnterFullScreenRequestedEventArgs : EventArgs
    {
        public EnterFullScreenRequestedEventArgs(View view)
        {
            View = view;
        }

        public View View { get; }
    }
}
