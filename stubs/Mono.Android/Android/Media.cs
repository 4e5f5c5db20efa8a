// Stand-in for Android.Media and Android.Media.Session (Mono.Android).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Stubs.Os;

namespace Android.Media
{
    public enum Stream { VoiceCall = 0, System = 1, Ring = 2, Music = 3, Alarm = 4, Notification = 5 }

    [Flags]
    public enum VolumeNotificationFlags { ShowUi = 1, AllowRingerModes = 2, PlaySound = 4, RemoveSoundAndVibrate = 8, Vibrate = 16 }

    public enum Adjust { Lower = -1, Same = 0, Raise = 1 }

    public enum AudioFocus { LossTransientCanDuck = -3, LossTransient = -2, Loss = -1, None = 0, Gain = 1, GainTransient = 2, GainTransientMayDuck = 3, GainTransientExclusive = 4 }

    public enum AudioFocusRequest { Failed = 0, Granted = 1, Delayed = 2 }

    public sealed class AudioAttributes : Java.Lang.Object
    {
        internal AudioAttributes() { }
        public Stream LegacyStreamType { get; internal set; } = Stream.Music;

        public class Builder : Java.Lang.Object
        {
            readonly AudioAttributes a = new AudioAttributes();
            public Builder() { }
            public virtual Builder SetLegacyStreamType([GeneratedEnum] Stream streamType) { a.LegacyStreamType = streamType; return this; }
            /// <summary>
            /// Build hands out the builder's own object, so later setter calls also change what was
            /// already built. Android's builders return a new object on each call.
            /// </summary>
            public virtual AudioAttributes Build() => a;
        }
    }

    public sealed class AudioFocusRequestClass : Java.Lang.Object
    {
        internal AudioFocusRequestClass() { }
        public AudioFocus FocusGain { get; internal set; }
        public AudioAttributes AudioAttributes { get; internal set; }
        internal AudioManager.IOnAudioFocusChangeListener Listener { get; set; }

        public sealed class Builder : Java.Lang.Object
        {
            readonly AudioFocusRequestClass r = new AudioFocusRequestClass();
            public Builder([GeneratedEnum] AudioFocus focusGain) { r.FocusGain = focusGain; }
            public Builder SetAudioAttributes(AudioAttributes attributes) { r.AudioAttributes = attributes; return this; }
            public Builder SetOnAudioFocusChangeListener(AudioManager.IOnAudioFocusChangeListener listener) { r.Listener = listener; return this; }
            /// <summary>
            /// As with AudioAttributes.Builder, this returns the builder's own instance rather than
            /// a new one as Android does.
            /// </summary>
            public AudioFocusRequestClass Build() => r;
        }
    }

    [Register("android/media/AudioManager", DoNotGenerateAcw = true)]
    public class AudioManager : Java.Lang.Object
    {
        readonly Dictionary<Stream, int> volumes = new Dictionary<Stream, int> { [Stream.VoiceCall] = 4, [Stream.System] = 5, [Stream.Ring] = 5, [Stream.Music] = 7, [Stream.Alarm] = 6, [Stream.Notification] = 5 };
        internal readonly List<IOnAudioFocusChangeListener> focusStack = new List<IOnAudioFocusChangeListener>();
        internal readonly List<ComponentName> mediaButtonReceivers = new List<ComponentName>();

        internal AudioManager() { }
        protected AudioManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Maximum volumes are fixed in this stub: 15 for music, 5 for voice calls and 7 for the
        /// rest. On Android they depend on the device.
        /// </summary>
        public virtual int GetStreamMaxVolume([GeneratedEnum] Stream streamType) => streamType == Stream.Music ? 15 : streamType == Stream.VoiceCall ? 5 : 7;
        public virtual int GetStreamVolume([GeneratedEnum] Stream streamType) { lock (volumes) return volumes.TryGetValue(streamType, out var v) ? v : 0; }
        public virtual void SetStreamVolume([GeneratedEnum] Stream streamType, int index, [GeneratedEnum] VolumeNotificationFlags flags)
        {
            int old, v = Math.Max(0, Math.Min(GetStreamMaxVolume(streamType), index));
            lock (volumes) { old = GetStreamVolume(streamType); volumes[streamType] = v; }
            Logcat.Write("AudioManager", "STREAM_" + streamType.ToString().ToUpperInvariant() + " volume " + old + " -> " + v);
        }
        public virtual void AdjustStreamVolume([GeneratedEnum] Stream streamType, [GeneratedEnum] Adjust direction, [GeneratedEnum] VolumeNotificationFlags flags)
            => SetStreamVolume(streamType, GetStreamVolume(streamType) + (int)direction, flags);

        public virtual AudioFocusRequest RequestAudioFocus(AudioFocusRequestClass focusRequest) => Request(focusRequest.Listener, focusRequest.FocusGain);
        public virtual AudioFocusRequest RequestAudioFocus(IOnAudioFocusChangeListener l, [GeneratedEnum] Stream streamType, [GeneratedEnum] AudioFocus durationHint) => Request(l, durationHint);
        public virtual AudioFocusRequest AbandonAudioFocus(IOnAudioFocusChangeListener l) { lock (focusStack) focusStack.Remove(l); Logcat.Write("AudioManager", "abandon audio focus"); return AudioFocusRequest.Granted; }
        public virtual AudioFocusRequest AbandonAudioFocusRequest(AudioFocusRequestClass focusRequest) => AbandonAudioFocus(focusRequest.Listener);

        /// <summary>
        /// This stub grants every request, where Android can return Failed or Delayed. The listener
        /// moves to the top of focusStack, and a different previous top is removed and sent Loss on
        /// the main thread whatever gain was asked. Android sends LossTransient or
        /// LossTransientCanDuck for transient requests.
        /// </summary>
        AudioFocusRequest Request(IOnAudioFocusChangeListener l, AudioFocus gain)
        {
            IOnAudioFocusChangeListener previous;
            lock (focusStack)
            {
                previous = focusStack.LastOrDefault();
                focusStack.Remove(l);
                if (previous != null && previous != l) focusStack.Remove(previous);
                focusStack.Add(l);
            }
            Logcat.Write("AudioManager", "request audio focus " + gain + " -> granted");
            if (previous != null && previous != l) MainThread.Post(() => previous.OnAudioFocusChange(AudioFocus.Loss));
            return AudioFocusRequest.Granted;
        }

        public virtual void RegisterMediaButtonEventReceiver(ComponentName eventReceiver)
        { lock (mediaButtonReceivers) { mediaButtonReceivers.Remove(eventReceiver); mediaButtonReceivers.Add(eventReceiver); } Logcat.Write("AudioManager", "media button receiver " + eventReceiver?.ClassName); }
        public virtual void UnregisterMediaButtonEventReceiver(ComponentName eventReceiver)
        { lock (mediaButtonReceivers) mediaButtonReceivers.RemoveAll(c => c.ClassName == eventReceiver?.ClassName); }

        public interface IOnAudioFocusChangeListener : IJavaObject
        {
            void OnAudioFocusChange([GeneratedEnum] AudioFocus focusChange);
        }
    }

    public sealed class MediaMetadata : Java.Lang.Object, IParcelable
    {
        public const string MetadataKeyTitle = "android.media.metadata.TITLE";
        public const string MetadataKeyArtist = "android.media.metadata.ARTIST";
        public const string MetadataKeyAlbum = "android.media.metadata.ALBUM";
        public const string MetadataKeyAlbumArt = "android.media.metadata.ALBUM_ART";
        public const string MetadataKeyDuration = "android.media.metadata.DURATION";

        readonly Bundle data = new Bundle();
        readonly Dictionary<string, Android.Graphics.Bitmap> bitmaps = new Dictionary<string, Android.Graphics.Bitmap>();
        MediaMetadata() { }
        public string GetString(string key) => data.GetString(key);
        public long GetLong(string key) => data.GetLong(key);
        public Android.Graphics.Bitmap GetBitmap(string key) => bitmaps.TryGetValue(key, out var b) ? b : null;
        public ICollection<string> KeySet() => data.KeySet().Concat(bitmaps.Keys).ToList();
        public override string ToString() => "MediaMetadata" + data.ToString().Substring(6) + (bitmaps.Count > 0 ? " +" + string.Join(",", bitmaps.Select(kv => kv.Key + "=" + kv.Value)) : "");

        public sealed class Builder : Java.Lang.Object
        {
            readonly MediaMetadata m = new MediaMetadata();
            public Builder() { }
            public Builder PutString(string key, string value) { m.data.PutString(key, value); return this; }
            public Builder PutLong(string key, long value) { m.data.PutLong(key, value); return this; }
            public Builder PutBitmap(string key, Android.Graphics.Bitmap value) { if (value == null) m.bitmaps.Remove(key); else m.bitmaps[key] = value; return this; }
            /// <summary>
            /// This returns the builder's own instance, so further Put calls change it. Android
            /// copies the data into a new MediaMetadata.
            /// </summary>
            public MediaMetadata Build() => m;
        }
    }
}

namespace Android.Media.Session
{
    public enum PlaybackStateCode { None = 0, Stopped = 1, Paused = 2, Playing = 3, FastForwarding = 4, Rewinding = 5, Buffering = 6, Error = 7, Connecting = 8, SkippingToPrevious = 9, SkippingToNext = 10, SkippingToQueueItem = 11 }

    [Flags]
    public enum MediaSessionFlags { HandlesMediaButtons = 1, HandlesTransportControls = 2 }

    public sealed class PlaybackState : Java.Lang.Object, IParcelable
    {
        public const long ActionStop = 1, ActionPause = 2, ActionPlay = 4, ActionRewind = 8, ActionSkipToPrevious = 16,
            ActionSkipToNext = 32, ActionFastForward = 64, ActionSeekTo = 256, ActionPlayPause = 512;
        PlaybackState() { }
        public PlaybackStateCode State { get; private set; }
        public long Position { get; private set; }
        public float PlaybackSpeed { get; private set; }
        public long Actions { get; private set; }
        public long LastPositionUpdateTime { get; private set; }
        public override string ToString() => "PlaybackState {state=" + State + ", position=" + Position + ", speed=" + PlaybackSpeed + ", actions=" + Actions + "}";

        public sealed class Builder : Java.Lang.Object
        {
            readonly PlaybackState s = new PlaybackState();
            public Builder() { }
            public Builder SetActions(long actions) { s.Actions = actions; return this; }
            public Builder SetState([GeneratedEnum] PlaybackStateCode state, long position, float playbackSpeed, long updateTime)
            { s.State = state; s.Position = position; s.PlaybackSpeed = playbackSpeed; s.LastPositionUpdateTime = updateTime; return this; }
            public Builder SetState([GeneratedEnum] PlaybackStateCode state, long position, float playbackSpeed) => SetState(state, position, playbackSpeed, SystemClock.ElapsedRealtime());
            public PlaybackState Build() => new PlaybackState { State = s.State, Position = s.Position, PlaybackSpeed = s.PlaybackSpeed, Actions = s.Actions, LastPositionUpdateTime = s.LastPositionUpdateTime };
        }
    }

    public sealed class MediaSession : Java.Lang.Object
    {
        bool active;
        internal Callback callback;
        public MediaSession(Context context, string tag) { Tag = tag; SessionToken = new Token(this); Logcat.Write("MediaSession", "created " + tag); }
        internal string Tag { get; }
        internal MediaSessionFlags Flags { get; private set; }
        internal MediaMetadata Metadata { get; private set; }
        internal PlaybackState PlaybackState { get; private set; }
        internal bool Released { get; private set; }

        public bool Active
        {
            get => active;
            set { active = value; AndroidSystem.SessionActive(this, value); Logcat.Write("MediaSession", Tag + (value ? " active" : " inactive")); }
        }
        public Token SessionToken { get; }
        public MediaController Controller => new MediaController(null, SessionToken);
        public void SetCallback(Callback callback) { this.callback = callback; if (callback != null) callback.owner = this; }
        /// <summary>
        /// This stub ignores the handler, and callbacks are posted through Run to the main thread.
        /// Android delivers them on the given handler's thread.
        /// </summary>
        public void SetCallback(Callback callback, Handler handler) => SetCallback(callback);
        public void SetFlags([GeneratedEnum] MediaSessionFlags flags) => Flags = flags;
        public void SetMetadata(MediaMetadata metadata) { Metadata = metadata; Logcat.Write("MediaSession", "metadata " + (metadata?.ToString() ?? "null")); }
        public void SetPlaybackState(PlaybackState state) { PlaybackState = state; Logcat.Write("MediaSession", state?.ToString() ?? "PlaybackState null"); }
        public void Release() { Released = true; if (active) Active = false; callback = null; }

        internal void Run(Action<Callback> a) { var cb = callback; if (cb != null) MainThread.Post(() => a(cb)); }

        public sealed class Token : Java.Lang.Object, IParcelable
        {
            internal Token(MediaSession session) { Session = session; }
            internal MediaSession Session { get; }
        }

        public abstract class Callback : Java.Lang.Object
        {
            internal MediaSession owner;
            public Callback() { }
            protected Callback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
            public virtual void OnPlay() { }
            public virtual void OnPause() { }
            public virtual void OnStop() { }
            public virtual void OnSkipToNext() { }
            public virtual void OnSkipToPrevious() { }
            public virtual void OnSeekTo(long pos) { }
            public virtual bool OnMediaButtonEvent(Intent mediaButtonIntent)
            {
                if (mediaButtonIntent?.GetParcelableExtra(Intent.ExtraKeyEvent) is not KeyEvent ke || ke.Action != KeyEventActions.Down) return false;
                switch (ke.KeyCode)
                {
                    case Keycode.MediaPlay: OnPlay(); return true;
                    case Keycode.MediaPause: OnPause(); return true;
                    case Keycode.MediaStop: OnStop(); return true;
                    case Keycode.MediaNext: OnSkipToNext(); return true;
                    case Keycode.MediaPrevious: OnSkipToPrevious(); return true;
                    case Keycode.MediaPlayPause:
                    case Keycode.Headsethook:
                        var playing = owner?.PlaybackState?.State == Android.Media.Session.PlaybackStateCode.Playing;
                        if (playing) OnPause(); else OnPlay();
                        return true;
                }
                return false;
            }
        }

        // Not in Mono.Android: TritonService.cs:121 names this type; it stands for the namespace-level enum.
        public readonly struct PlaybackStateCode : IEquatable<PlaybackStateCode>
        {
            readonly Android.Media.Session.PlaybackStateCode value;
            PlaybackStateCode(Android.Media.Session.PlaybackStateCode value) { this.value = value; }
            public static implicit operator PlaybackStateCode(Android.Media.Session.PlaybackStateCode v) => new PlaybackStateCode(v);
            public static bool operator ==(PlaybackStateCode a, PlaybackStateCode b) => a.value == b.value;
            public static bool operator !=(PlaybackStateCode a, PlaybackStateCode b) => a.value != b.value;
            public bool Equals(PlaybackStateCode other) => value == other.value;
            public override bool Equals(object obj) => obj is PlaybackStateCode o && o.value == value;
            public override int GetHashCode() => (int)value;
            public override string ToString() => value.ToString();
        }
    }

    public sealed class MediaController : Java.Lang.Object
    {
        readonly MediaSession session;
        public MediaController(Context context, MediaSession.Token token) { session = token?.Session; }
        public PlaybackState PlaybackState => session?.PlaybackState;
        public MediaMetadata Metadata => session?.Metadata;
        public TransportControls GetTransportControls() => new TransportControls(session);

        public sealed class TransportControls : Java.Lang.Object
        {
            readonly MediaSession s;
            internal TransportControls(MediaSession s) { this.s = s; }
            public void Play() => s?.Run(c => c.OnPlay());
            public void Pause() => s?.Run(c => c.OnPause());
            public void Stop() => s?.Run(c => c.OnStop());
            public void SkipToNext() => s?.Run(c => c.OnSkipToNext());
            public void SkipToPrevious() => s?.Run(c => c.OnSkipToPrevious());
            public void SeekTo(long pos) => s?.Run(c => c.OnSeekTo(pos));
        }
    }
}
