// Stand-in for the Java classes com.miredex.player.MediaPlayer, SeldaNix and SeldaNix$SettingsContentObserver (the player SDK's .aar).
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Stubs.Jvm;
using Stubs.Os;

namespace Stubs.Sdk
{
    // The public calls keep the state machine and hand the work to the internal* methods a subclass implements.
    [JavaClass("com/miredex/player/MediaPlayer")]
    public class MediaPlayer : JavaInstance
    {
        public const int STATE_CONNECTING = 201, STATE_ERROR = 202, STATE_PLAYING = 203, STATE_RELEASED = 204, STATE_STOPPED = 205, STATE_PAUSED = 206;
        protected readonly object gate = new object();
        int state = STATE_STOPPED;
        // SeldaNix's obfuscated field "q": the OnStateChangedListener (the binding's SeldaNix.Q reads it).
        public object q;

        public int getState() { lock (gate) return state; }
        public void setOnStateChangedListener(object listener) { lock (gate) q = listener; }
        public void play() => internalPlay();
        public void pause() => internalPause();
        public void stop() => internalStop();
        public void release() => internalRelease();
        public void seekTo(int position) => internalSeekTo(position);

        // Abstract in Java: a managed subclass implements them.
        public virtual void internalPlay() => CallManaged("internalPlay", "()V");
        public virtual void internalPause() => CallManaged("internalPause", "()V");
        public virtual void internalStop() => CallManaged("internalStop", "()V");
        public virtual void internalRelease() => CallManaged("internalRelease", "()V");
        public virtual void internalSeekTo(int position) => CallManaged("internalSeekTo", "(I)V", position);

        public static string StateName(int s) => s switch
        {
            STATE_CONNECTING => "connecting", STATE_ERROR => "error", STATE_PLAYING => "playing",
            STATE_RELEASED => "released", STATE_STOPPED => "stopped", STATE_PAUSED => "paused", _ => s.ToString(),
        };

        // Moves to state s when `when` holds (checked under the lock), then tells the listener outside the lock:
        // the app reads the player and re-enters seekTo from its callback, on any thread.
        protected bool SetState(int s, Func<bool> when = null, Action apply = null)
        {
            object listener;
            lock (gate)
            {
                if (when != null && !when()) return false;
                apply?.Invoke();
                if (state == s) return true;
                state = s;
                listener = q;
            }
            Logcat.Write("SeldaNix", "state " + s + " (" + StateName(s) + ")");
            if (listener != null) Vm.CallManaged(listener, "onStateChanged", "(Lcom/miredex/player/MediaPlayer;I)V", this, s);
            return true;
        }
    }

    [JavaClass("com/miredex/player/SeldaNix", Super = "com/miredex/player/MediaPlayer")]
    public class SeldaNix : MediaPlayer
    {
        // How long connecting takes before the stream reports playing (no network: the connection is not made).
        public const int ConnectMillis = 250;
        public readonly Context context;
        public readonly Bundle settings;
        readonly Stopwatch clock = new Stopwatch();
        // waiting: the connect attempt that waits for the network (0: none).
        int position, attempt, waiting;
        float volume = 1f;

        public SeldaNix(Context context, Bundle settings)
        {
            this.context = context;
            this.settings = settings;
            AndroidSystem.NetworkChanged += OnNetwork;
        }

        // No data arrives without a network: the position stalls, and a connect waits, until it is back.
        void OnNetwork(bool up)
        {
            int pending = 0;
            lock (gate)
            {
                if (!up) clock.Stop();
                else if (getState() == STATE_PLAYING) clock.Start();
                else (pending, waiting) = (waiting, 0);
            }
            if (pending != 0) Connected(pending);
        }

        public string StreamUrl => settings?.GetString("stream_url");

        public int getPosition() { lock (gate) return position + (int)clock.ElapsedMilliseconds; }
        // Without decoding the length is unknown; Android's MediaPlayer.getDuration() answers -1 for that, and so does this one.
        public int getDuration() => -1;
        public float getVolume() { lock (gate) return volume; }
        public void setVolume(float v) { lock (gate) volume = Math.Clamp(v, 0f, 1f); Logcat.Write("SeldaNix", "volume " + getVolume()); }
        // No SETTINGS_* key turns analytics event logging on.
        public bool isEventLoggingEnabled() => false;
        // Alternate mounts and side-band metadata come from the provisioning server, which this player never reaches.
        public string getAlternateMount() => null;
        public string getSideBandMetadataUrl() => null;
        public string getCastStreamingUrl() => StreamUrl;
        public string makeTag() => "SeldaNix-" + (settings?.GetString("station_mount") ?? settings?.GetString("station_name") ?? ((long)Handle).ToString("x"));

        public override void internalPlay()
        {
            int s = getState();
            if (s == STATE_RELEASED || s == STATE_PLAYING || s == STATE_CONNECTING) return;
            if (string.IsNullOrWhiteSpace(StreamUrl))
            {
                Logcat.Write("SeldaNix", "play: no stream_url in the settings");
                SetState(STATE_ERROR);
                return;
            }
            int mine = 0;
            if (!SetState(STATE_CONNECTING, () => getState() != STATE_RELEASED, () => mine = ++attempt)) return;
            Logcat.Write("SeldaNix", "connecting to " + StreamUrl + (settings.GetBoolean("timeshift_enabled") ? " (timeshift)" : ""));
            Task.Delay(ConnectMillis).ContinueWith(_ => Connected(mine));
        }

        void Connected(int mine)
        {
            if (!AndroidSystem.NetworkUp)
            {
                lock (gate) waiting = mine;
                return;
            }
            try { SetState(STATE_PLAYING, () => attempt == mine && getState() == STATE_CONNECTING, () => clock.Restart()); }
            catch (Exception e) { Logcat.Write("SeldaNix", "state listener threw: " + e); }
        }

        public override void internalPause() =>
            SetState(STATE_PAUSED, () => getState() == STATE_PLAYING || getState() == STATE_CONNECTING, Hold);

        public override void internalStop() =>
            SetState(STATE_STOPPED, () => getState() != STATE_STOPPED && getState() != STATE_RELEASED, () => { Hold(); position = 0; });

        public override void internalRelease()
        {
            AndroidSystem.NetworkChanged -= OnNetwork;
            SetState(STATE_RELEASED, () => getState() != STATE_RELEASED, () => { Hold(); position = 0; });
        }

        public override void internalSeekTo(int ms)
        {
            lock (gate)
            {
                position = Math.Max(0, ms);
                if (clock.IsRunning) clock.Restart();
            }
            Logcat.Write("SeldaNix", "seek to " + Math.Max(0, ms) + " ms");
        }

        // Under the lock: folds the time played into the position, stops the clock and drops a pending connect.
        void Hold()
        {
            position += (int)clock.ElapsedMilliseconds;
            clock.Reset();
            attempt++;
        }
    }

    // Java inner class: SeldaNix's observer of the system volume settings.
    [JavaClass("com/miredex/player/SeldaNix$SettingsContentObserver", Super = "android/database/ContentObserver")]
    public class SettingsContentObserver : JavaInstance
    {
        public bool a;
        public SeldaNix b;
        public readonly Handler handler;
        public SettingsContentObserver(SeldaNix outer, Handler handler) { b = outer; this.handler = handler; }
    }
}
