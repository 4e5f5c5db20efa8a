// Stand-in for Android.Widget (Mono.Android).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;
using Stubs.Os;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public string Text { get; set; } = "";
        /// <summary>
        /// This starts as opaque black, whereas on Android the starting colour comes from the
        /// theme.
        /// </summary>
        public virtual int CurrentTextColor { get; private set; } = Color.Black.ToArgb();
        public void SetText(string text) => Text = text;
        public void SetText(int resid) => Text = Resources.GetString(resid);
        public virtual void SetTextColor(Color color) => CurrentTextColor = color.ToArgb();
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual Drawable Drawable { get; private set; }
        public virtual void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(Resources, bm);
        public virtual void SetImageResource(int resId) => Drawable = resId == 0 ? null : new ResourceDrawable(resId);
        public virtual void SetImageDrawable(Drawable drawable) => Drawable = drawable;
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { Clickable = true; }
        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ProgressBar : View
    {
        int progress, max = 100;
        /// <summary>
        /// A plain black ColorDrawable is used here, where Android takes the progress drawable from
        /// the theme.
        /// </summary>
        public ProgressBar(Context context) : base(context) { ProgressDrawable = new ColorDrawable(Color.Black); }
        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { ProgressDrawable = new ColorDrawable(Color.Black); }
        public virtual Drawable ProgressDrawable { get; set; }
        public virtual bool Indeterminate { get; set; }
        public virtual int Max { get => max; set { max = Math.Max(0, value); if (progress > max) progress = max; } }
        public virtual int Progress { get => progress; set => progress = Math.Max(0, Math.Min(max, value)); }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public virtual Orientation Orientation { get; set; }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    /// <summary>
    /// Only the first 16 verbs are listed, though the rules array keeps 22 slots; the start and end
    /// verbs that Android also defines are absent.
    /// </summary>
    public enum LayoutRules
    {
        LeftOf = 0, RightOf = 1, Above = 2, Below = 3, AlignBaseline = 4, AlignLeft = 5, AlignTop = 6, AlignRight = 7,
        AlignBottom = 8, AlignParentLeft = 9, AlignParentTop = 10, AlignParentRight = 11, AlignParentBottom = 12,
        CenterInParent = 13, CenterHorizontal = 14, CenterVertical = 15,
    }

    public class RelativeLayout : ViewGroup
    {
        public const int True = -1;
        public RelativeLayout(Context context) : base(context) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public new class LayoutParams : MarginLayoutParams
        {
            readonly int[] rules = new int[22];
            public LayoutParams(int w, int h) : base(w, h) { }
            public virtual void AddRule([GeneratedEnum] LayoutRules verb) => AddRule(verb, True);
            public virtual void AddRule([GeneratedEnum] LayoutRules verb, int subject) => rules[(int)verb] = subject;
            public virtual int[] GetRules() => (int[])rules.Clone();
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public abstract class AbsListView : AdapterView
    {
        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class PopupMenu : Java.Lang.Object
    {
        /// <summary>
        /// Both arguments are ignored and there is no Menu or Show, unlike the Android PopupMenu.
        /// </summary>
        public PopupMenu(Context context, View anchor) { }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;
        readonly ToastLength duration;
        Toast(string text, ToastLength duration) { this.text = text; this.duration = duration; }
        /// <summary>
        /// The context is unused here, whereas Android uses it to build the toast's view.
        /// </summary>
        public static Toast MakeText(Context context, string text, [GeneratedEnum] ToastLength duration) => new Toast(text, duration);
        public static Toast MakeText(Context context, int resId, [GeneratedEnum] ToastLength duration) => new Toast(context.Resources.GetString(resId), duration);
        public virtual void Show() => AndroidSystem.ShowToast(text, duration);
    }
}
