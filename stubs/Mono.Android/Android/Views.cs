// Stand-in for Android.Views (Mono.Android): views, view groups, windows, input events, the layout inflater.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Stubs.Os;

namespace Android.Views
{
    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() : base(null) { }
        protected ContextThemeWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
        void RequestLayout();
    }

    public class View : Java.Lang.Object
    {
        internal ViewGroup parent;
        internal Drawable background;
        readonly Context context;

        public View(Context context) { this.context = context; }
        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context => context;
        public virtual Android.Content.Res.Resources Resources => context?.Resources ?? Android.Content.Res.Resources.System;
        public virtual int Id { get; set; } = -1;
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public virtual bool Clickable { get; set; }
        public virtual bool HorizontalScrollBarEnabled { get; set; } = true;
        public virtual bool VerticalScrollBarEnabled { get; set; } = true;
        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
        public virtual IViewParent Parent => parent;
        public virtual Drawable Background { get => background; set => background = value; }
        public virtual StatusBarVisibility SystemUiVisibility { get; set; }

        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public virtual void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }

        public bool IsLayoutRequested { get; private set; }
        /// <summary>
        /// The flag is never cleared, and the request does not go up to the parent, unlike Android,
        /// which passes it on and clears it after layout.
        /// </summary>
        public virtual void RequestLayout() { IsLayoutRequested = true; }
        /// <summary>
        /// Does nothing in this stub, while Android schedules a redraw.
        /// </summary>
        public virtual void Invalidate() { }

        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public virtual void SetBackground(Drawable background) => Background = background;
        public virtual void SetBackgroundResource(int resid) => Background = resid == 0 ? null : new ResourceDrawable(resid);

        public event EventHandler Click;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<DragEventArgs> Drag;
        IOnClickListener clickListener;
        IOnTouchListener touchListener;
        public virtual void SetOnClickListener(IOnClickListener l) { clickListener = l; Clickable = true; }
        public virtual void SetOnTouchListener(IOnTouchListener l) => touchListener = l;
        public virtual bool HasOnClickListeners => clickListener != null || Click != null;
        public virtual bool PerformClick()
        {
            if (!HasOnClickListeners) return false;
            Logcat.Write("View", "click " + Stubs.Os.Peek.Name(this));
            clickListener?.OnClick(this);
            Click?.Invoke(this, EventArgs.Empty);
            return true;
        }
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (touchListener != null && Enabled && touchListener.OnTouch(this, e)) return true;
            var h = Touch;
            if (h != null) { var a = new TouchEventArgs(true, e); h(this, a); if (a.Handled) return true; }
            return OnTouchEvent(e);
        }
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            // A view without click listeners returns false here even if Clickable is set, and so
            // does a disabled one, while Android decides by clickability and lets a disabled
            // clickable view consume the event.
            if (!Enabled || !HasOnClickListeners) return false;
            if (e.Action == MotionEventActions.Up) PerformClick();
            return true;
        }
        public virtual bool DispatchDragEvent(DragEvent e)
        {
            var h = Drag;
            if (h != null) { var a = new DragEventArgs(true, e); h(this, a); if (a.Handled) return true; }
            return OnDragEvent(e);
        }
        public virtual bool OnDragEvent(DragEvent e) => false;

        public bool Post(Action action) { MainThread.Post(action); return true; }
        public bool Post(Java.Lang.IRunnable action) => Post(action.Run);
        public bool PostDelayed(Action action, long delayMillis) { MainThread.PostDelayed(action, delayMillis); return true; }
        public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis) => PostDelayed(action.Run, delayMillis);

        public virtual View FindViewById(int id) => id == Id && id != -1 ? this : null;
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        public interface IOnClickListener : IJavaObject { void OnClick(View v); }
        public interface IOnTouchListener : IJavaObject { bool OnTouch(View v, MotionEvent e); }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }
        public class DragEventArgs : EventArgs
        {
            public DragEventArgs(bool handled, DragEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public DragEvent Event { get; }
        }
    }

    public abstract class ViewGroup : View, IViewParent
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual int ChildCount { get { lock (children) return children.Count; } }
        public virtual View GetChildAt(int index) { lock (children) return index >= 0 && index < children.Count ? children[index] : null; }
        public virtual int IndexOfChild(View child) { lock (children) return children.IndexOf(child); }
        internal View[] Children { get { lock (children) return children.ToArray(); } }

        public virtual void AddView(View child) => AddView(child, -1, child?.LayoutParameters ?? GenerateDefaultLayoutParams());
        public virtual void AddView(View child, int index) => AddView(child, index, child?.LayoutParameters ?? GenerateDefaultLayoutParams());
        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
        public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));
        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            // These checks throw Java.Lang.Exception here, where Android throws
            // IllegalArgumentException for a null child and IllegalStateException for a child that
            // already has a parent.
            if (child == null) throw new Java.Lang.Exception("Cannot add a null child view to a ViewGroup");
            if (child.parent != null) throw new Java.Lang.Exception("The specified child already has a parent. You must call removeView() on the child's parent first.");
            lock (children)
            {
                // An index past the end appends here, while Android throws
                // IndexOutOfBoundsException. Both append on a negative index.
                if (index < 0 || index > children.Count) index = children.Count;
                children.Insert(index, child);
            }
            child.parent = this;
            child.LayoutParameters = @params;
            RequestLayout();
        }
        public virtual void RemoveView(View view) { int i = IndexOfChild(view); if (i >= 0) RemoveViewAt(i); }
        public virtual void RemoveViewAt(int index)
        {
            View v;
            lock (children) { if (index < 0 || index >= children.Count) return; v = children[index]; children.RemoveAt(index); }
            v.parent = null; RequestLayout();
        }
        public virtual void RemoveAllViews() { while (ChildCount > 0) RemoveViewAt(ChildCount - 1); }
        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        public override View FindViewById(int id)
        {
            if (id == -1) return null;
            if (id == Id) return this;
            foreach (var c in Children) { var f = c.FindViewById(id); if (f != null) return f; }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int FillParent = -1, MatchParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public virtual void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }

    internal sealed class DecorView : Android.Widget.FrameLayout
    {
        public DecorView(Context context) : base(context) { }
    }

    internal sealed class ResourceDrawable : Drawable
    {
        public ResourceDrawable(int id) { ResourceId = id; }
        public int ResourceId { get; }
        public override string ToString() => "@" + AndroidSystem.ResourceName(id: ResourceId, withKind: true);
    }

    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public enum StatusBarVisibility { Visible = 0, Hidden = 1 }

    [Flags]
    public enum SystemUiFlags
    {
        Visible = 0, LowProfile = 1, HideNavigation = 2, Fullscreen = 4, LayoutStable = 256,
        LayoutHideNavigation = 512, LayoutFullscreen = 1024, Immersive = 2048, ImmersiveSticky = 4096, LightStatusBar = 8192,
    }

    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 128, Fullscreen = 1024, TranslucentStatus = 67108864, DrawsSystemBarBackgrounds = unchecked((int)0x80000000),
    }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public WindowManagerFlags Flags { get; set; }
    }

    public abstract class Window : Java.Lang.Object
    {
        protected Window(Context context) { Context = context; }
        public Context Context { get; }
        public abstract View DecorView { get; }
        public virtual WindowManagerLayoutParams Attributes { get; } = new WindowManagerLayoutParams();
        public virtual void AddFlags(WindowManagerFlags flags) { Attributes.Flags |= flags; Logcat.Write("Window", "flags +" + flags); }
        public virtual void ClearFlags(WindowManagerFlags flags) { Attributes.Flags &= ~flags; Logcat.Write("Window", "flags -" + flags); }
        public abstract int StatusBarColor { get; }
        public abstract void SetStatusBarColor(Color color);
    }

    internal sealed class PhoneWindow : Window
    {
        readonly DecorView decor;
        /// <summary>
        /// The status bar starts black regardless of theme, whereas Android takes its colour from
        /// the window's theme.
        /// </summary>
        int statusBarColor = Color.Black.ToArgb();
        public PhoneWindow(Context context) : base(context) { decor = new DecorView(context); }
        public override View DecorView => decor;
        public override int StatusBarColor => statusBarColor;
        public override void SetStatusBarColor(Color color) { statusBarColor = color.ToArgb(); Logcat.Write("Window", "status bar colour " + color); }
    }

    public abstract class LayoutInflater : Java.Lang.Object
    {
        protected LayoutInflater(Context context) { Context = context; }
        public virtual Context Context { get; }
        /// <summary>
        /// A new inflater is made on each call rather than returning the context's shared layout
        /// inflater service.
        /// </summary>
        public static LayoutInflater From(Context context) => new PhoneLayoutInflater(context);
        public virtual View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public abstract View Inflate(int resource, ViewGroup root, bool attachToRoot);
    }

    internal sealed class PhoneLayoutInflater : LayoutInflater
    {
        public PhoneLayoutInflater(Context context) : base(context) { }
        public override View Inflate(int resource, ViewGroup root, bool attachToRoot) => Stubs.Os.Inflater.Inflate(Context, resource, root, attachToRoot);
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        string Title { get; }
        bool IsChecked { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetChecked(bool @checked);
        IMenuItem SetIcon(int iconRes);
    }

    public interface IMenu : IJavaObject
    {
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        int Size();
        void Clear();
    }

    public abstract class InputEvent : Java.Lang.Object, IParcelable
    {
        protected InputEvent() { }
        protected InputEvent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual long EventTime { get; protected set; } = SystemClock.UptimeMillis();
    }

    public enum KeyEventActions { Down = 0, Up = 1, Multiple = 2 }

    public class KeyEvent : InputEvent
    {
        /// <summary>
        /// Down and event times are the current uptime here, while Android leaves both at zero for
        /// this constructor.
        /// </summary>
        public KeyEvent([GeneratedEnum] KeyEventActions action, [GeneratedEnum] Keycode code) { Action = action; KeyCode = code; DownTime = EventTime; }
        protected KeyEvent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
        public long DownTime { get; }
        public bool IsTracking { get; private set; }
        public bool IsCanceled { get; private set; }
        public void StartTracking() => IsTracking = true;
        internal void Track(bool tracking) => IsTracking = tracking;
        /// <summary>
        /// The key code prints by its enum name, as KEYCODE_VolumeUp, where Android writes
        /// KEYCODE_VOLUME_UP.
        /// </summary>
        public override string ToString() => "KeyEvent { action=ACTION_" + Action.ToString().ToUpperInvariant() + ", keyCode=KEYCODE_" + KeyCode + " }";
    }

    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3, Outside = 4 }

    [Flags]
    public enum MetaKeyStates { None = 0 }

    public sealed class MotionEvent : InputEvent
    {
        float x, y;
        MotionEvent() { }
        public static MotionEvent Obtain(long downTime, long eventTime, [GeneratedEnum] MotionEventActions action, float x, float y, [GeneratedEnum] MetaKeyStates metaState)
            => new MotionEvent { DownTime = downTime, EventTime = eventTime, Action = action, x = x, y = y };
        public MotionEventActions Action { get; private set; }
        public long DownTime { get; private set; }
        public float RawX => x;
        public float RawY => y;
        public float GetX() => x;
        public float GetY() => y;
        public override string ToString() => "MotionEvent { action=" + Action + ", x=" + x + ", y=" + y + " }";
    }

    public enum DragAction { Started = 1, Location = 2, Drop = 3, Ended = 4, Entered = 5, Exited = 6 }

    public class DragEvent : Java.Lang.Object, IParcelable
    {
        internal DragEvent(DragAction action, float x, float y) { Action = action; this.x = x; this.y = y; }
        readonly float x, y;
        public DragAction Action { get; }
        public float GetX() => x;
        public float GetY() => y;
        public bool Result { get; internal set; }
    }

    public enum Keycode
    {
        Unknown = 0, Home = 3, Back = 4, VolumeUp = 24, VolumeDown = 25, Power = 26, Enter = 66, Menu = 82, Headsethook = 79,
        MediaPlayPause = 85, MediaStop = 86, MediaNext = 87, MediaPrevious = 88, MediaRewind = 89, MediaFastForward = 90,
        MediaPlay = 126, MediaPause = 127, VolumeMute = 164,
    }
}
