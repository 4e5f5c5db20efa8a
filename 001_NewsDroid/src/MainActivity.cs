/*
 * Hosts the Android side of a Xamarin.Forms news app, both as the launcher activity and as the
 * target of https deep links to article paths. OnCreate sets the App device-mode flags and
 * orientation, initialises analytics, the image, HTML-label, Essentials, Forms and app-link
 * renderers, loads App, and then passes the launch intent to the push-notification manager.
 * Intents that arrive while the activity is running go through OnNewIntent to the same manager.
 * Speech-recognizer results with request code VOICE go to App.SpeechService, volume key presses
 * ask App.NavigationService to refresh, and MessagingCenter messages from MainTabbedPage change
 * the orientation at runtime.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Speech;
using Android.Views;
using Firebase.Analytics;
using ImageCircle.Forms.Plugin.Droid;
using News.Models;
using Plugin.FirebasePushNotification;
using Android.Content;
using Android.Graphics;
using FFImageLoading.Forms.Platform;
using System.Diagnostics;
using Android.Media;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android.AppLinks;

namespace News.Droid
{
    // SingleTask makes a link or notification tap reuse the running activity, so the intent
    // reaches OnNewIntent instead of a new OnCreate. Declaring size and orientation changes keeps
    // rotation from recreating the activity, so the orientation switches requested below do not
    // rerun OnCreate.
    [Activity(Label = "LANTEMEX News", Icon = "@mipmap/lantemex_news_01", Theme = "@style/MainTheme.Splash", MainLauncher = true, LaunchMode = LaunchMode.SingleTask, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView },
        Categories = new[] {
            Android.Content.Intent.ActionView,
            Android.Content.Intent.CategoryDefault,
            Android.Content.Intent.CategoryBrowsable
        },
        DataScheme = "https",
        DataHost = "links.newsapp.example",
        DataPathPrefix = "/",
        Priority = 1,
        AutoVerify = true)]
    [IntentFilter(new[] { Android.Content.Intent.ActionView },
            Categories = new[] {
                Android.Content.Intent.ActionView,
                Android.Content.Intent.CategoryDefault,
                Android.Content.Intent.CategoryBrowsable
            },
            DataScheme = "https",
            DataHost = "news.lantemex.com",
            DataPathPrefixes = new[] { 
                "/business/",
                "/classified-odd/",
                "/entertainment/",
                "/life/",
                "/news/",
                "/overseas/",
                "/sports/",
                "/spotlight/",
                "/video/",

                "/amp/business/",
                "/amp/classified-odd/",
                "/amp/entertainment/",
                "/amp/life/",
                "/amp/news/",
                "/amp/overseas/",
                "/amp/sports/",
                "/amp/spotlight/",
                "/amp/video/",
            },
            Priority = 0,
            AutoVerify = true)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        // OnActivityResult matches on this request code, so the code that starts the speech
        // recognizer must use the same value, 10.
        readonly int VOICE = 10;
        private FirebaseAnalytics firebaseAnalytics;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            #region splash screen
            // Replaces the splash theme named in the Activity attribute with the main theme, and
            // does so before base.OnCreate creates any views so that the views use it.
            SetTheme(Resource.Style.MainTheme2);
            #endregion

            // Forms reads these layouts when it builds the tab bar and toolbar, so they are set
            // before LoadApplication.
            FormsAppCompatActivity.TabLayoutResource = Resource.Layout.Tabbar;
            FormsAppCompatActivity.ToolbarResource = Resource.Layout.Toolbar;

            // The status-bar colour API exists only from Lollipop onward, and the window must draw
            // system bar backgrounds for the colour to show.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                Window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
                Window.SetStatusBarColor(Android.Graphics.Color.Black);
            }
            App.IsAndroid = true;
            App.IsiOS = false;

            // Phones are held in portrait (either way up, by sensor) and tablets follow the user's
            // rotation; any other idiom is handled like a phone.
            if (DeviceInfo.Idiom == DeviceIdiom.Phone)
            {
                App.IsTabletMode = false;
                App.IsPhoneMode = true;

                RequestedOrientation = ScreenOrientation.SensorPortrait;
            }
            else if (DeviceInfo.Idiom == DeviceIdiom.Tablet)
            {
                App.IsTabletMode = true;
                App.IsPhoneMode = false;

                RequestedOrientation = ScreenOrientation.Unspecified;
            }
            else
            {
                App.IsTabletMode = false;
                App.IsPhoneMode = true;

                RequestedOrientation = ScreenOrientation.SensorPortrait;
            }

            base.OnCreate(savedInstanceState);

            #region analytics
            // Logs app_open with platform=android each time the activity is created, but not when
            // a running instance gets a new intent.
            firebaseAnalytics = FirebaseAnalytics.GetInstance(ApplicationContext);
            var firstEventBundle = new Bundle();
            firstEventBundle.PutString("platform", "android");
            firebaseAnalytics.LogEvent("app_open", firstEventBundle);
            #endregion

            ImageCircleRenderer.Init();

            #region ffimageloading
            CachedImageRenderer.Init(enableFastRenderer: true);
            #endregion

            #region html label
            LabelHtml.Forms.Plugin.Droid.HtmlLabelRenderer.Initialize();
            #endregion

            // Gives Essentials the activity it needs for permission requests; their results come
            // back through OnRequestPermissionsResult below.
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);

            #region deeplinking
            // Forms is initialised before the app-link setup and before LoadApplication, both of
            // which depend on it.
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            AndroidAppLinks.Init(this);
            #endregion

            #region vertical card view
            PanCardView.Droid.CardsViewRenderer.Preserve();
            #endregion

            // Writes the current push token and the configured Google app id to the app log for
            // diagnosis.
            App.Log("FCM Actual: " + CrossFirebasePushNotification.Current.Token);
            App.Log("google app id: " + GetString(Resource.String.google_app_id));

            LoadApplication(new App());

            // Hands the launch intent to the push manager so that a notification which started the
            // app is processed after App exists.
            FirebasePushNotificationManager.ProcessIntent(this, Intent, true);

            #region phone orientation
            // These messages override the idiom-based orientation chosen above; Unspecified lets
            // the system decide, while the other two fix landscape or portrait.
            MessagingCenter.Instance.Subscribe<MainTabbedPage>(this, "androidPhoneUnspecified", (sender) =>
            {
                RequestedOrientation = ScreenOrientation.Unspecified;
            });
            MessagingCenter.Instance.Subscribe<MainTabbedPage>(this, "androidPhoneHorizontal", (sender) =>
            {
                RequestedOrientation = ScreenOrientation.Landscape;
            });
            MessagingCenter.Instance.Subscribe<MainTabbedPage>(this, "androidPhoneVertical", (sender) =>
            {
                RequestedOrientation = ScreenOrientation.Portrait;
            });
            #endregion
        }

        // With SingleTask, a link or notification tap while the app is running lands here rather
        // than in OnCreate.
        protected override void OnNewIntent(Android.Content.Intent intent)
        {
            base.OnNewIntent(intent);
            FirebasePushNotificationManager.ProcessIntent(this, intent, true);
        }

        #region permissions
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Forwards the result to Essentials so that its pending permission requests can
            // complete.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
        #endregion
        
        #region voice search
        // Acts only on VOICE results with Result.Ok; null data or an empty match list is ignored.
        // The base call runs in every case.
        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Android.Content.Intent data)
        {
            if (requestCode == VOICE)
            {
                if (resultCode == Result.Ok)
                {
                    var matches = data?.GetStringArrayListExtra(RecognizerIntent.ExtraResults);

                    if (matches != null && matches.Count != 0)
                    {
                        // The recognizer orders its matches by confidence, so the first entry is
                        // the best guess.
                        string textInput = matches[0];
                        App.SpeechService.DisplaySpeechText(textInput);
                    }
                }
            }
            base.OnActivityResult(requestCode, resultCode, data);
        }
        #endregion

        #region volume buttons
        // Volume-up is handled on release and volume-down on press. Both then defer to the base,
        // so the event is not consumed and the system volume still changes.
        public override bool OnKeyUp(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.VolumeUp)
            {
                App.NavigationService.RefreshVolume();
            }
            return base.OnKeyUp(keyCode, e);
        }

        public override bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode == Keycode.VolumeDown)
            {
                App.NavigationService.RefreshVolume();
            }
            return base.OnKeyDown(keyCode, e);
        }
        #endregion
    }
}
