/*
 * Android tabbed-page renderer that adds a mini audio-player bar above the bottom navigation and
 * keeps it in step with App.AudioService. ToggleAudioStream builds the bar once from a layout
 * resource and inserts it as the third child of the renderer's first view group. Later calls
 * either resize the bar after an orientation change or update its image, texts, colour and
 * visibility from the current podcast track or TeleRadyo live stream. Element property changes
 * drive those calls, MessagingCenter messages switch the play/pause icon and the spinner, and tab
 * selection triggers navigation refreshes. Every size is derived from the device width times
 * _iconPercentage, which OrientationChanged sets per idiom and orientation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using Google.Android.Material.BottomNavigation;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using News.Controls;
using News.Renderers;
using News.Models;
using Android.App;
using Square.Picasso;
using View = Android.Views.View;
using Button = Android.Widget.Button;
using ProgressBar = Android.Widget.ProgressBar;
using RelativeLayout = Android.Widget.RelativeLayout;

[assembly: Xamarin.Forms.ExportRenderer(typeof(News.Renderers.CustomTabbedPage), typeof(News.Droid.Renderers.CustomTabbedPageRenderer))]
namespace News.Droid.Renderers
{
    public class CustomTabbedPageRenderer : Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer, Google.Android.Material.Navigation.NavigationBarView.IOnItemSelectedListener
    {
        CustomTabbedPage customView;
        private Activity _activity;
        private View _view;
        bool _isMoved = false;
        /// <summary>
        /// Set once the bar has been inflated and added. ToggleAudioStream uses it to choose
        /// between building the bar and resizing or updating it.
        /// </summary>
        bool _isIconInitialized = false;
        /// <summary>
        /// Holds the last visibility applied from App.IsAudioStreamOn. It is compared against that
        /// flag so the bar's visibility changes only when the stream state flips.
        /// </summary>
        bool _isPlaying = false;
        /// <summary>
        /// The bar height as a fraction of device width. It stays zero until OrientationChanged
        /// runs; for example, 0.1666666667 on a phone turns a 360-wide screen into a 60-high bar.
        /// </summary>
        double _iconPercentage = 0.0;
        private ImageView _dzzmIcon;

        private ProgressBar _progressBar;
        private LinearLayout _linearLayout;
        private TextView _title;
        private TextView _album;
        private Button _button;
        /// <summary>
        /// These three fields record what the bar currently shows. ToggleAudioStream compares the
        /// next track or stream against them to decide whether to reload the image and texts. They
        /// start null, so a first podcast track that has a title counts as changed.
        /// </summary>
        private string _loadedEpisode;
        private string _loadedShow;
        private string _loadedImage;

        string _pageName = "android_CustomTabbedPageRenderer";

        public CustomTabbedPageRenderer(Context context) : base(context)
        {
            var activity = (Activity)context;

            // These handlers use _button and _progressBar, which exist only after the first
            // ToggleAudioStream call; until then RefreshPlayerButtonIcon does nothing. Dispose
            // removes both subscriptions.
            MessagingCenter.Subscribe<News.Services.AudioService>(this, "Android_CustomTabbedPageRenderer_PlayPause",
                (s) =>
                {
                    RefreshPlayerButtonIcon();
                });

            MessagingCenter.Subscribe<News.Services.AudioService, bool>(this, "Android_CustomTabbedPageRenderer_ButtonVisible",
                (s, isVisible) =>
                {
                    SetButtonVisible(isVisible);
                });
        }

        protected override void Dispose(bool disposing)
        {
            // The subscriptions are removed only when disposing is true. The base renderer is
            // disposed afterwards in either case.
            if (disposing)
            {
                MessagingCenter.Unsubscribe<News.Services.AudioService>(this, "Android_CustomTabbedPageRenderer_PlayPause");
                MessagingCenter.Unsubscribe<News.Services.AudioService, bool>(this, "Android_CustomTabbedPageRenderer_ButtonVisible");
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Event Handler for Added & Changed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The base renderer handles the change before the player bar reacts to it.
            base.OnElementPropertyChanged(sender, e);
          
            try
            {
                var changed = e.PropertyName;
                // IsPlay, IsStop and IsPlayerImageChanged take the update path without resizing.
                // IsOrientationChanged takes only the resize path, which relays out the bar but
                // does not refresh its image or texts.
                switch (changed)
                {
                    case "IsPlay":
                    case "IsStop":
                    case "IsPlayerImageChanged":
                        ToggleAudioStream(false);
                        break;

                    case "IsOrientationChanged":
                        ToggleAudioStream(true);
                        App.IsOrientationChanged(false);
                        break;
                }
            }
            catch (Exception ee)
            {
                App.ExceptionDescription(_pageName, "OnElementPropertyChanged", ee);
            }
        }

        /// <summary>
        /// Event Handler for the element being set or replaced.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.TabbedPage> e)
        {
            base.OnElementChanged(e);

            try
            {
                List<View> children = GetAllChildViews(ViewGroup);

                if (e.OldElement != null || Element == null)
                {
                    customView = e.OldElement as CustomTabbedPage;
                }
                else
                {
                    customView = e.NewElement as CustomTabbedPage;
                }

                foreach (var child in children)
                {
                    var blv = child as BottomNavigationItemView;
                    if (blv == null)
                    {
                        var bt = child as TextView;
                    }
                }
            
            }
            catch (Exception ee)
            {
                App.ExceptionDescription(_pageName, "OnElementChanged", ee);
            }
        }

        /// <summary>
        /// Get all the views in the view.
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        private List<View> GetAllChildViews(View view)
        {
            try
            {
                var viewGroup = view as ViewGroup;

                // A view that is not a ViewGroup returns a list holding just itself. For a leaf
                // child, the caller below therefore receives that child a second time.
                if (viewGroup == null)
                {
                    return new List<View> { view };
                }

                var result = new List<View>();

                for (int i = 0; i < viewGroup.ChildCount; i++)
                {
                    var child = viewGroup.GetChildAt(i);

                    // Each child is listed before its own descendants, giving a depth-first,
                    // parent-first order.
                    var innerChildList = new List<View>() { child };
                    innerChildList.AddRange(GetAllChildViews(child));
                    result.AddRange(innerChildList);
                }

                // Distinct removes the repeats added for leaves. For example, a group holding one
                // TextView collects [TextView, TextView] and returns [TextView].
                return result.Distinct().ToList();
            }
            catch (Exception ee)
            {
                // On failure any partial result is discarded and an empty list is returned.
                App.ExceptionDescription(_pageName, "GetAllChildViews", ee);
                return new List<View>();
            }
        }

        /// <summary>
        /// Find a child view by the given type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="viewGroup"></param>
        /// <returns></returns>
        T FindChildOfType<T>(ViewGroup viewGroup)
            where T : View
        {
            try
            {
                if (viewGroup == null || viewGroup.ChildCount == 0)
                {
                    return default(T);
                }

                viewGroup.SetPadding(0, 0, 0, 0);
                for (var i = 0; i < viewGroup.ChildCount; i++)
                {
                    var child = viewGroup.GetChildAt(i);

                    var result = child as T;
                    if (result != null)
                    {
                        return result;
                    }

                    if (child is ViewGroup)
                    {
                        var innerChild = FindChildOfType<T>(child as ViewGroup);
                        if (innerChild != null)
                        {
                            return innerChild;
                        }
                    }
                }

                return default(T);
            }
            catch (Exception ee)
            {
                App.ExceptionDescription(_pageName, "FindChildOfType", ee);
                return default(T);
            }
        }

        /// <summary>
        /// 1. Call this toggleAudioStream function at first 
        /// time or when play and stop button is pressed. 
        /// It will add the icon at the first time and it will toggle the icon depends on App.IsAudioStreamOn.
        /// 2. And call this function when orientation is changed.
        /// </summary>
        /// <param name="isResize">Set true in order to adjust the controls according to changed orientation</param>
        public void ToggleAudioStream(bool isResize)
        {
            try
            {
                // The renderer's first child must be a ViewGroup whose child at index 1 is the
                // BottomNavigationView. If either is missing the call returns, so nothing is built
                // or updated before the navigation view exists.
                var viewGroup = this.GetChildAt(0) as ViewGroup;
                if (viewGroup == null) return;

                var bnv = viewGroup.GetChildAt(1) as BottomNavigationView;
                if (bnv == null) return;

                //Init and add the player view
                if (!_isIconInitialized)
                {
                    var audioService = App.AudioService;
                    var deviceWidth = App.DeviceWidth();

                    // This sets _iconPercentage for the current idiom and orientation, so it has
                    // to run before y is computed from it.
                    OrientationChanged();
                       
                    // Bar height example: width 360 on a phone gives 360 × 0.1666666667 ≈
                    // 60.00000001, which Convert.ToInt32 rounds to 60.
                    double y = deviceWidth * _iconPercentage;
                    var  intDeviceWidth = Convert.ToInt32(App.DeviceWidth());
                    var intY = Convert.ToInt32(y);

                    var parameter = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, intY);
                    App.DZZMIconMinusHeight = intY;
                    // The bar is placed directly above the bottom navigation view inside their
                    // RelativeLayout parent.
                    parameter.AddRule(LayoutRules.Above, bnv.Id);

                    _activity = Context as Activity;
                    // The view is inflated without being attached (attachToRoot is false) because
                    // it is inserted at a fixed index with AddView further down.
                    _view = _activity.LayoutInflater.Inflate(Resource.Layout.custom_tabbed_page_drag_icon, this, false);
                    _view.SetBackgroundColor(Android.Graphics.Color.ParseColor("#7a0500"));

                    _dzzmIcon = _view.FindViewById<ImageView>(Resource.Id.imageViewId);
                    // The icon is a square with sides equal to the bar height, at the bar's left.
                    _dzzmIcon.LayoutParameters = new RelativeLayout.LayoutParams(intY, intY);

                    _linearLayout = _view.FindViewById<LinearLayout>(Resource.Id.linearLayoutId);
                    // The text column is the width minus two bar heights, leaving room for the
                    // icon on the left and the button on the right: 360 − 2 × 60 = 240 in the
                    // phone example. The left margin scales at 5 per 320 of width, so 360 gives
                    // (int)5.625 = 5.
                    var layout = new RelativeLayout.LayoutParams((intDeviceWidth - 2 * intY), LayoutParams.MatchParent);
                    layout.LeftMargin = (int)(5.0 * deviceWidth / 320.0);
                    layout.AddRule(LayoutRules.RightOf, _dzzmIcon.Id);
                    _linearLayout.LayoutParameters = layout;

                    _title = _view.FindViewById<TextView>(Resource.Id.textViewTitleId);
                    _album = _view.FindViewById<TextView>(Resource.Id.textViewAlbumId);

                    _button = _view.FindViewById<Button>(Resource.Id.buttonAudioId);
                    // The button is 20 smaller than the bar in each direction (40 × 40 for a
                    // 60-high bar), aligned to the right and centred.
                    var layout2 = new RelativeLayout.LayoutParams(intY - 20, intY - 20);
                    layout2.RightMargin = (int)(5.0 * deviceWidth / 320.0);
                    layout2.AddRule(LayoutRules.AlignParentRight, _view.Id);
                    layout2.AddRule(LayoutRules.CenterInParent, _view.Id);
                    _button.LayoutParameters = layout2;

                    _progressBar = _view.FindViewById<ProgressBar>(Resource.Id.progressBarId);
                    // The progress bar reuses the button's LayoutParams object, so the spinner
                    // sits exactly where the button is. SetButtonVisible shows one or the other.
                    _progressBar.LayoutParameters = layout2;
                    RequestLayout();

                    // These are the initial texts and image. In TeleRadyo mode they come from the
                    // live stream's name, artist and banner, with padding and a translucent
                    // background on the album text. Otherwise they are the current track's title
                    // and show, with the image from App.GetFloatingDZZM().
                    if (audioService.IsTeleRadyoMode)
                    {
                        var m = App.GetAudioLiveStream();
                        if (m != null)
                        {
                            _title.Text = m.name;
                            _album.Text = m.artist;
                            _album.SetPadding(5, 0, 5, 0);
                            _album.SetBackground(AndroidX.Core.Content.ContextCompat.GetDrawable(_activity, Resource.Drawable.translucent));

                            if (!string.IsNullOrEmpty(m.banner))
                            {
                                SetFloatingImage(m.banner);
                            }
                        }
                    }
                    else
                    {
                        var track = App.AudioService.CurrentTrack;
                        if (track != null)
                        {
                            _title.Text = track.CleanTitle;
                            _album.Text = track.Show;
                            _album.SetPadding(0, 0, 0, 0);
                        }

                        SetFloatingImage(App.GetFloatingDZZM());
                    }
                   
                    // The handlers are attached only inside this one-time build, so later calls
                    // never subscribe them a second time.
                    _button.Click += PlayPauseButton_Click;
                    _view.Click += _view_Click;

                    // Initial visibility follows App.IsAudioStreamOn, and Gone also removes the
                    // bar from layout. _isPlaying is still false at this point, so the update
                    // block below reconciles it on this same call.
                    if (App.IsAudioStreamOn)
                    {
                        _view.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        _view.Visibility = ViewStates.Gone;
                    }

                    // The bar goes in at index 2, which the resize branch relies on when it
                    // removes the view at that index.
                    viewGroup.AddView(_view, 2, parameter);

                    _isIconInitialized = true;
                }
                //Only for resizing player view when the device's orientation is changed.
                else if(isResize)
                {
                    // The bar is taken out and re-added at the same index with a height recomputed
                    // for the new width. The params passed to AddView replace the square params
                    // that RefreshPlayerViewItemLayout set on _view.
                    viewGroup.RemoveViewAt(2);

                    var deviceWidth = App.DeviceWidth();
                   
                    OrientationChanged();

                    double y = deviceWidth * _iconPercentage;
                    var intDeviceWidth = Convert.ToInt32(App.DeviceWidth());
                    var intY = Convert.ToInt32(y);

                    var parameter = new RelativeLayout.LayoutParams(LayoutParams.MatchParent, intY);
                    App.DZZMIconMinusHeight = intY;
                    parameter.AddRule(LayoutRules.Above, bnv.Id);

                    viewGroup.AddView(_view, 2, parameter);
                }
            
                //Only for managing the player's state, image & title
                if (!isResize)
                {
                    // The update path chooses at most one image URL to load. If both mode flags
                    // are true, the TeleRadyo banner found later overwrites the podcast URL, and
                    // the TeleRadyo colour wins as well.
                    string imageURL = "";
                    bool isImageChanged = false;

                    var audioService = App.AudioService;
                    var track = audioService.CurrentTrack;

                    //Podcast state
                    if ((audioService.IsPodcastMode) && (track != null))
                    {
                        // A track with a unique thumbnail shows its own artwork; otherwise the
                        // shared small thumbnail is used.
                        var isThumbnailUnique = track.IsThumbnailUnique;
                        var url = isThumbnailUnique ? track.Artwork : track.SmallThumbnail;
                        var matchShow = track.Show;
                        var matchTitle = track.CleanTitle;

                        // && binds tighter than ||, so this reads (url differs AND (unique
                        // thumbnail OR show differs)) OR title differs. For example, a new episode
                        // of the same show with a shared thumbnail has the same url and show but a
                        // new title, so the last term alone marks it changed and the image is
                        // loaded again.
                        if ((_loadedImage != url) && (isThumbnailUnique || (_loadedShow != matchShow)) || (_loadedEpisode != matchTitle))
                        {
                            isImageChanged = true;
                            imageURL = url;
                            _loadedEpisode = matchTitle;
                            _loadedShow = matchShow;
                            _loadedImage = url;
                        }
               
                        // This sets the podcast colour on the whole bar on every update call in
                        // podcast mode, not only when the image changes.
                        _view.SetBackgroundColor(Android.Graphics.Color.ParseColor("#7a0500"));
                    }

                    //TeleRadyo state
                    if (audioService.IsTeleRadyoMode)
                    {
                        var radyoStream = App.GetAudioLiveStream();
                        // Only a non-empty banner that differs from the loaded image can trigger
                        // an image change. The stream's name and artist are refreshed below only
                        // together with that image change.
                        if ((radyoStream != null) && (!string.IsNullOrEmpty(radyoStream.banner)))
                        {
                            var url = radyoStream.banner;
                            if (_loadedImage != url)
                            {
                                isImageChanged = true;
                                imageURL = url;
                                _loadedImage = url;
                            }
                        }
                        _view.SetBackgroundColor(Android.Graphics.Color.ParseColor("#00177d"));
                    }
                    
                    //Change icon image , title & album
                    if (isImageChanged && (!string.IsNullOrEmpty(imageURL)))
                    {
                        // The image, title and album change together, and only when a new
                        // non-empty URL was chosen above.
                        SetFloatingImage(imageURL);

                        if (audioService.IsTeleRadyoMode)
                        {
                            var stream = App.GetAudioLiveStream();
                            if (stream != null)
                            {
                                _title.Text = stream.name;
                                _album.Text = stream.artist;
                                _album.SetPadding(5, 0, 5, 0);
                                _album.SetBackground(AndroidX.Core.Content.ContextCompat.GetDrawable(_activity, Resource.Drawable.translucent));
                            }
                        }
                        else
                        {
                            if (track != null)
                            {
                                _title.Text = track.CleanTitle;
                                _album.Text = track.Show;
                                _album.SetPadding(0, 0, 0, 0);
                                // This clears the translucent background that the TeleRadyo branch
                                // may have set on the same TextView.
                                _album.SetBackgroundColor(Android.Graphics.Color.Transparent);
                            }
                        }
                    }

                    // The condition is true only when _isPlaying and App.IsAudioStreamOn disagree
                    // (an exclusive or). For example, _isPlaying false with the stream on shows
                    // the bar and sets _isPlaying to true; a second call with the same state does
                    // nothing.
                    if ((!_isPlaying && App.IsAudioStreamOn) || (_isPlaying && !App.IsAudioStreamOn))
                    {
                        if (App.IsAudioStreamOn)
                        {
                            try
                            {
                                _view.Visibility = ViewStates.Visible;
                                _isPlaying = true;
                            }
                            catch (Exception e)
                            {
                                App.ExceptionDescription(_pageName, "Error occured when playing the music.", e);
                            }
                        }
                        else
                        {
                            _view.Visibility = ViewStates.Gone;
                            _isPlaying = false;
                        }
                    }
                }
            }
            catch(Exception ee)
            {
                App.ExceptionDescription(_pageName, "ToggleAudioStream", ee);
            }
        }

        /// <summary>
        /// Player view's button was clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PlayPauseButton_Click(object sender, EventArgs e)
        {
            // Only playback is toggled here. The button icon changes only in
            // RefreshPlayerButtonIcon.
            App.PlayPauseAudioStream();
        }

        /// <summary>
        /// Change player button icon.
        /// </summary>
        private void RefreshPlayerButtonIcon()
        {
            // A halted stream shows the play drawable; any other state shows the pause drawable.
            var isPaused = App.IsAudioStreamHalted;
            var playButton = Resource.Drawable.custom_tabbed_page_drag_play;
            var pauseButton = Resource.Drawable.custom_tabbed_page_drag_pause;
            
           _button?.SetBackgroundResource(isPaused ? playButton : pauseButton);
        }

        /// <summary>
        /// Set pause or play button visible. This function is called while new url is loading.
        /// </summary>
        /// <param name="isVisible"></param>
        private void SetButtonVisible(bool isVisible)
        {
            try
            {
                // The button and spinner are mutually exclusive: passing false hides the button
                // and shows the progress bar, and true does the reverse.
                _button.Visibility = isVisible ? ViewStates.Visible : ViewStates.Gone;
                _progressBar.Visibility = !isVisible ? ViewStates.Visible : ViewStates.Gone; 
            }
            catch (Exception e)
            {
                App.ExceptionDescription(_pageName, "SetButtonVisible", e);
            }
        }

        /// <summary>
        /// Set Icon 
        /// </summary>
        /// <param name="url"></param>
        private void SetFloatingImage(string url)
        {
            try
            {
                // Picasso fills the icon in the background. Only exceptions thrown by this call
                // itself are caught and logged here.
                Picasso.Get().Load(url).Into(_dzzmIcon);
            }
            catch(Exception ee)
            {
                App.ExceptionDescription(_pageName, "SetFloatingImage", ee);
            }
        }

        /// <summary>
        /// Event handler for touching player view.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void _view_Touch(object sender, View.TouchEventArgs e)
        {
            try
            {
                var deviceWidth = (int)App.DeviceWidth();
                var deviceHeight = (int)App.DeviceHeight();
                var limitY = deviceHeight - 320; // position of the play bottom menu
                int X = 0;
                int Y = 0;

                App.Log($"Action: {e.Event.Action}");
                switch (e.Event.Action)
                {
                    case MotionEventActions.Down:
                        X = (int)e.Event.GetX();
                        Y = (int)e.Event.GetY();
                        _isMoved = false;
                        break;

                    case MotionEventActions.Move:
                        _isMoved = true;
                        break;

                    case MotionEventActions.Up:
                        if (!_isMoved)
                        {
                            await App.NavigationService.OpenLivePage(false);
                        }
                        _isMoved = false;
                        break;
                }
            }
            catch(Exception ee)
            {
                App.ExceptionDescription(_pageName, "_view_Touch", ee);
            }
        }

        /// <summary>
        /// Event handler for dragging icon.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _view_Drag(object sender, View.DragEventArgs e)
        {
            try
            {
                switch (e.Event.Action)
                {
                    //Drag event has started
                    case DragAction.Started:
                        App.Log("Drag Started");
                        break;
                    //The drag point has entered the bounding box of the View
                    case DragAction.Entered:
                        App.Log("Drag Entered");
                        break;
                    //Drag event has ended
                    case DragAction.Ended:
                        App.Log("Drag Ended");
                        break;
                    //The drag point has left the bounding box of the View
                    case DragAction.Exited:
                        App.Log("Drag Exited");
                        break;
                }
            }
            catch (Exception ee)
            {
                App.ExceptionDescription(_pageName, "_view_Drag", ee);
            }
        }


        private async void _view_Click(object sender, EventArgs e)
        {
            try
            {
                // This is an async void handler, so the try/catch keeps a failed navigation from
                // escaping it; the failure is logged instead.
                await App.NavigationService.OpenLivePage(false);
            }
            catch(Exception ee)
            {
                App.ExceptionDescription(_pageName, "_view_Click", ee);
            }
        }

        private void OrientationChanged()
        {
            try
            {
                //This percentage is for player view's height 
                _iconPercentage = (Xamarin.Forms.Device.Idiom == Xamarin.Forms.TargetIdiom.Phone) ? 0.1666666667 : News.App.IsVerticalMode ? 0.1424 : 0.08;
                // The percentage is stored before the layout refresh, so ToggleAudioStream can
                // read it even if the refresh fails. The refresh needs _view, _button, _dzzmIcon
                // and _linearLayout, and any exception from it is logged by the catch below.
                RefreshPlayerViewItemLayout();
            }
            catch(Exception ee)
            {
                App.ExceptionDescription(_pageName, "OrientationChanged", ee);
            }
        }

        /// <summary>
        /// Adjust player view architecture.
        /// </summary>
        private void RefreshPlayerViewItemLayout()
        {
            // This uses the same sizing rules as the build in ToggleAudioStream, except the height
            // is truncated with a cast; for example, 1000 × 0.08 gives 80.
            var intY = (int)(App.DeviceWidth() * _iconPercentage);
            var intDeviceWidth = Convert.ToInt32(App.DeviceWidth());

            var layout2 = new RelativeLayout.LayoutParams(intY - 20, intY - 20);
            layout2.RightMargin = (int)(5.0 * App.DeviceWidth() / 320.0);
            layout2.AddRule(LayoutRules.AlignParentRight, _view.Id);
            layout2.AddRule(LayoutRules.CenterInParent, _view.Id);
            _button.LayoutParameters = layout2;

            _dzzmIcon.LayoutParameters = new RelativeLayout.LayoutParams(intY, intY);

            var layout = new RelativeLayout.LayoutParams((intDeviceWidth - 2 * intY), LayoutParams.MatchParent);
            // This is integer arithmetic: 5 × 360 / 320 = 1800 / 320 = 5.
            layout.LeftMargin = (int)(5 * intDeviceWidth / 320);
            layout.AddRule(LayoutRules.RightOf, _dzzmIcon.Id);
            _linearLayout.LayoutParameters = layout;

            // This gives _view a square intY × intY size. In the resize path, ToggleAudioStream
            // then re-adds _view with full-width params that replace these.
            _view.LayoutParameters = new RelativeLayout.LayoutParams(intY, intY);
            
            RequestLayout();
        }

        bool Google.Android.Material.Navigation.NavigationBarView.IOnItemSelectedListener.OnNavigationItemSelected(IMenuItem item)
        {
            // The base TabbedPageRenderer switches the page first; the navigation service refresh
            // and tab-click handling run afterwards.
            base.OnNavigationItemSelected(item);

            App.NavigationService.InitialRefresh();
            App.NavigationService.TabClicked();

            // Returning true tells the navigation view to show the item as selected.
            return true;
        }
    }
}
