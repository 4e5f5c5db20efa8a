// Stand-in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity (Xamarin.Forms.Platform.Android.dll).
using System;
using Android.App;
using Android.Content;
using Android.OS;
using AndroidX.AppCompat.App;
using Stubs.Forms;
using FormsApplication = Xamarin.Forms.Application;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AppCompatActivity
    {
        enum State { None, OnCreate, OnStart, OnResume, OnPause, OnStop, OnRestart, OnDestroy }

        State _previousState, _currentState;
        FormsApplication _application;

        protected FormsAppCompatActivity() { }

        /// <summary>
        /// Both values are only stored here. The real activity inflates them as the toolbar and the
        /// tab bar.
        /// </summary>
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        internal bool Resumed => _currentState == State.OnResume;

        protected void LoadApplication(FormsApplication application)
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
            FormsApplication.SetCurrentApplication(application);
            ((IApplicationController)application).SetAppIndexingProvider(new AppIndexProvider());
            var platform = new FormsPlatform(this, application);
            Screen.Platform = platform;
            platform.SetPage(application.MainPage);
            CheckForAppLink(Intent);
        }

        // Like the real activity: a VIEW intent with data is an app link for the Forms application.
        void CheckForAppLink(Intent intent)
        {
            string link = intent?.Data?.ToString();
            if (intent?.Action != Intent.ActionView || string.IsNullOrWhiteSpace(link)) return;
            _application?.SendOnAppLinkRequestReceived(new Uri(link));
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetState(State.OnCreate);
        }

        protected override void OnStart() { base.OnStart(); SetState(State.OnStart); }
        protected override void OnRestart() { base.OnRestart(); SetState(State.OnRestart); }
        protected override void OnPause() { base.OnPause(); SetState(State.OnPause); }
        protected override void OnStop() { base.OnStop(); SetState(State.OnStop); }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            SetState(State.OnDestroy);
            if (Screen.Platform?.Activity == this) Screen.Platform = null;
        }

        protected override void OnResume()
        {
            base.OnResume();
            SetState(State.OnResume);
            if (Screen.Platform?.Activity == this) Screen.Platform.Appear();
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            CheckForAppLink(intent);
        }

        /// <summary>
        /// Only forwards to the base here. The real activity also passes the result to callbacks
        /// registered through Forms.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data) => base.OnActivityResult(requestCode, resultCode, data);

        public override void OnBackPressed()
        {
            if (Screen.Platform?.Activity == this && Screen.Platform.SendBackButtonPressed()) return;
            base.OnBackPressed();
        }

        // Application lifecycle as Forms derives it from the activity's: start, sleep, resume.
        void SetState(State state)
        {
            _previousState = _currentState;
            _currentState = state;
            if (_application == null) return;
            if (_previousState == State.OnCreate && _currentState == State.OnStart) _application.SendStart();
            else if (_previousState == State.OnRestart && _currentState == State.OnStart) _application.SendResume();
            else if (_previousState == State.OnPause && _currentState == State.OnStop) _application.SendSleep();
        }
    }
}
