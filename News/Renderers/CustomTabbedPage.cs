using Xamarin.Forms;

namespace News.Renderers
{
    // A tabbed page whose platform renderer adds the audio mini player above the bottom tabs. Only the
    // change notifications of these properties matter: raising one refreshes (or, for IsOrientationChanged,
    // resizes) the mini player.
    public class CustomTabbedPage : TabbedPage
    {
        public static readonly BindableProperty IsPlayProperty = BindableProperty.Create(nameof(IsPlay), typeof(bool), typeof(CustomTabbedPage), false);
        public static readonly BindableProperty IsStopProperty = BindableProperty.Create(nameof(IsStop), typeof(bool), typeof(CustomTabbedPage), false);
        public static readonly BindableProperty IsPlayerImageChangedProperty = BindableProperty.Create(nameof(IsPlayerImageChanged), typeof(bool), typeof(CustomTabbedPage), false);
        public static readonly BindableProperty IsOrientationChangedProperty = BindableProperty.Create(nameof(IsOrientationChanged), typeof(bool), typeof(CustomTabbedPage), false);

        public bool IsPlay { get => (bool)GetValue(IsPlayProperty); set => SetValue(IsPlayProperty, value); }
        public bool IsStop { get => (bool)GetValue(IsStopProperty); set => SetValue(IsStopProperty, value); }
        public bool IsPlayerImageChanged { get => (bool)GetValue(IsPlayerImageChangedProperty); set => SetValue(IsPlayerImageChangedProperty, value); }
        public bool IsOrientationChanged { get => (bool)GetValue(IsOrientationChangedProperty); set => SetValue(IsOrientationChangedProperty, value); }
    }

    // Shows the labels of all bottom tabs; resolves to the platform's "News.NoShiftEffect".
    public class NoShiftEffect : RoutingEffect
    {
        public NoShiftEffect() : base("News.NoShiftEffect") { }
    }
}
