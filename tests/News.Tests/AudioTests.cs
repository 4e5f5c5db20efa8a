/*
 * Runs scripted sessions on a simulated phone through Phone.Run, each with a device option string
 * (empty, --tablet or --sdk 25) and a list of commands: taps, waits, notification actions, media
 * keys, focus changes, key presses and network switches. Assertions read the returned output three
 * ways: the whole text, the text Phone.After gives for one command, and Screens, which cuts out
 * what each screen command printed up to the next command line.
 */
using System.Linq;
using Xunit;

namespace News.Tests
{
    /// <summary>Live radio and podcasts through TritonService: pages, mini player, notifications, media keys, focus.</summary>
    public class AudioTests
    {
        /// <summary>
        /// Tap targets by visible text: the live radio button on tab 2 and a podcast episode on tab
        /// 3 whose label carries its six-second length, which the 00:06 and 6000 ms checks below
        /// line up with.
        /// </summary>
        const string PlayLive = "tap Play live radio", Budget = "tap Newsroom: Budget week (00:06)";

        // What each `screen` printed, in order (with the log lines that came with it).
        static string[] Screens(string output) => output.Split("> screen").Skip(1).Select(s => s.Split("\n> ")[0]).ToArray();

        /// <summary>
        /// Five screens are taken here: one while still buffering, then playing, paused from the
        /// notification, and stopped after the Stop tap.
        /// </summary>
        [Fact]
        public void LiveRadioPlaysWithItsNotificationWhichPausesAndResumesItAndStopClearsIt()
        {
            var output = Phone.Run("", "tab 2", PlayLive, "screen", "wait 1.5", "screen", "notification Pause", "wait 0.5", "screen",
                "notification Play", "wait 1", "tap Stop", "wait 0.5", "screen", "media pause");
            var s = Screens(output);
            Assert.Contains("label: Buffering...", s[0]);
            // Dropping the buffering screen makes s[0], s[1] and s[2] the playing, paused and
            // stopped screens.
            s = s.Skip(1).ToArray();
            // The port in the stream URL is matched with \d+, so any local port passes.
            Assert.Contains("log: ActivityManager: bind service TritonService", output);
            Assert.Matches("SeldaNix: connecting to http://127.0.0.1:\\d+/radio/live.aac \\(timeshift\\)", output);
            Assert.Contains("label: Playing", s[0]);
            Assert.Contains("native textViewTitleId -2x-2: Morning Drive", s[0]);
            Assert.Contains("notification 1: LANTEMEX TeleRadyo | Morning Drive [Pause]", s[0]);
            // The notification's Pause reaches the service as an intent with the PAUSE action
            // rather than calling the player directly.
            Assert.Contains("com.news.action.PAUSE cmp=com.lantemex.news/news.droid.services.TritonService", Phone.After(output, "notification Pause"));
            Assert.Contains("label: Paused", s[1]);
            Assert.Contains("notification 1: LANTEMEX TeleRadyo | Morning Drive [Play]", s[1]);
            // Resuming is checked only in the log, since no screen is taken between the
            // notification's Play and the Stop tap.
            Assert.Contains("state 203 (playing)", Phone.After(output, "notification Play"));
            Assert.Contains("label: Stopped", s[2]);
            // After Stop both the notification and the native title view are gone.
            Assert.DoesNotContain("notification 1:", s[2]);
            Assert.DoesNotContain("native textViewTitleId", s[2]);
            // The stopped player's session is released, so it no longer takes media keys.
            Assert.DoesNotContain("-> session", Phone.After(output, "media pause"));
        }

        /// <summary>
        /// Tablet run: the mini player's image is 114 square before rotation and 102 after, and its
        /// linear layout is printed as 1076x-1 once rotated.
        /// </summary>
        [Fact]
        public void MiniPlayerTogglesOpensTheLivePageAndResizesOnRotation()
        {
            var output = Phone.Run("--tablet", "tab 2", PlayLive, "wait 1.5", "tap Minimize", "screen", "tap buttonAudioId", "rotate", "screen",
                "tap Morning Drive", "screen");
            var s = Screens(output);
            Assert.Contains("page RadioPage", s[0]);
            Assert.Contains("native imageViewId 114x114", s[0]);
            // The mini player's audio button toggles playback, so the playing stream pauses.
            Assert.Contains("[News] Pause", Phone.After(output, "tap buttonAudioId"));
            Assert.Contains("native imageViewId 102x102", s[1]);
            Assert.Contains("native linearLayoutId 1076x-1", s[1]);
            // Tapping the title in the mini player opens the live page, which keeps the paused
            // state.
            Assert.Contains("page LivePage \"Live radio\"", s[2]);
            Assert.Contains("label: Paused", s[2]);
        }

        /// <summary>
        /// Three screens: during the first episode, after Rewind and Forward, and after the last
        /// episode has ended.
        /// </summary>
        [Fact]
        public void PodcastPlaysItsEpisodesInOrderSeeksAndEndsAfterTheLast()
        {
            var output = Phone.Run("", "tab 3", Budget, "wait 3.5", "screen", "tap Rewind", "tap Forward", "wait 1.5", "screen",
                "media previous", "wait 1", "media next", "wait 1", "tap Forward", "wait 2", "screen");
            var s = Screens(output);
            Assert.Contains("notification 1: Newsroom | Budget week [Previous, Pause, Next]", s[0]);
            // After 3.5 s, which include buffering, any position from 1 to 3 s of the six is
            // accepted.
            Assert.Matches("label: 00:0[1-3] / 00:06", s[0]);
            // Forward asks for 6000 ms, the whole length of Budget week, so by the second screen
            // the next episode, Harbour fire, is playing.
            Assert.Contains("[News] Seek to 0 s", output);
            Assert.Contains("SeldaNix: seek to 6000 ms", output);
            Assert.Contains("label: Harbour fire", s[1]);
            // Previous goes back to Budget week and Next returns to Harbour fire.
            Assert.Contains("[News] Play Budget week", Phone.After(output, "media previous"));
            Assert.Contains("[News] Play Harbour fire", Phone.After(output, "media next"));
            // Forward near the end of the last episode ends playback with this reason instead of
            // moving on, and the notification is removed.
            Assert.Contains("[News] Stop: episode ended: Harbour fire", Phone.After(output, "tap Forward"));
            Assert.Contains("label: Ended", s[2]);
            Assert.DoesNotContain("notification 1:", s[2]);
        }

        /// <summary>
        /// With SDK 25 the notification also has Stop; pressing it starts the service with the STOP
        /// action and pops the live page, leaving the radio page on screen.
        /// </summary>
        [Fact]
        public void OldAndroidGetsTheCompatNotificationWhoseStopAlsoClosesThePage()
        {
            var output = Phone.Run("--sdk 25", "tab 2", PlayLive, "wait 1.5", "screen", "notification Stop", "wait 1", "screen");
            var s = Screens(output);
            Assert.Contains("notification 1: LANTEMEX TeleRadyo | Morning Drive [Pause, Stop]", s[0]);
            Assert.Contains("start service ServiceIntent #1 Intent { act=com.news.STOP", Phone.After(output, "notification Stop"));
            Assert.Contains("modal popped: LivePage", Phone.After(output, "notification Stop"));
            Assert.Contains("page RadioPage", s[1]);
            Assert.DoesNotContain("notification 1:", s[1]);
        }

        /// <summary>
        /// Nothing is playing when the headset key arrives, so it is delivered to both manifest
        /// receivers, which start the live stream; the pause key sent later goes to the media
        /// session instead.
        /// </summary>
        [Fact]
        public void MediaKeysGoToTheManifestReceiversWithoutASessionAndToTheSessionWhilePlaying()
        {
            var output = Phone.Run("", "media headset", "wait 1.5", "media pause", "wait 0.5", "screen");
            var headset = Phone.After(output, "media headset");
            Assert.Contains("deliver to RemoteControlBroadcastReceiver", headset);
            Assert.Contains("deliver to MediaButtonBroadcastReceiver", headset);
            Assert.Contains("[News] Play live stream", headset);
            Assert.Contains("media key MediaPause Down -> session LANTEMEX News", output);
            Assert.Contains("notification 1: LANTEMEX TeleRadyo | Morning Drive [Play]", Screens(output)[0]);
        }

        /// <summary>
        /// A transient loss pauses and the following gain leaves it paused; a duck followed by gain
        /// resumes; a full loss stops and removes the notification.
        /// </summary>
        [Fact]
        public void AudioFocusPausesResumesOnlyAfterADuckAndStopsOnLoss()
        {
            var output = Phone.Run("", "tab 2", PlayLive, "wait 1.5", "focus transient", "wait 0.5", "focus gain", "wait 0.5", "screen",
                "focus duck", "wait 0.5", "focus gain", "wait 1", "screen", "focus loss", "wait 0.5", "screen");
            var s = Screens(output);
            Assert.Contains("label: Paused", s[0]);
            Assert.Contains("label: Playing", s[1]);
            Assert.Contains("label: Stopped", s[2]);
            Assert.DoesNotContain("notification 1:", s[2]);
        }

        [Fact]
        public void AnEpisodeThatStallsInItsLastTwoSecondsEnds()
        {
            // The network is switched off six seconds after the tap, while Budget week is near its
            // end; the stalled episode is ended and Harbour fire starts.
            var output = Phone.Run("", "tab 3", Budget, "wait 6", "network off", "wait 5.5", "screen");
            Assert.Contains("[News] Play Harbour fire", Phone.After(output, "network off"));
            Assert.Contains("label: Harbour fire", Screens(output)[0]);
        }

        [Fact]
        public void RequestsWhileLoadingAnotherEpisodeReplacesItAndASeekWaitsForPlayback()
        {
            // With the network off, Budget week cannot start; Next releases that player and
            // connects for the next episode before Forward is tapped, and the Forward seek is held
            // until the network returns.
            var output = Phone.Run("", "network off", "tab 3", Budget, "wait 1", "tap Next", "wait 0.5", "tap Forward", "network on", "wait 1.5", "screen");
            var next = Phone.After(output, "tap Next");
            Assert.Contains("SeldaNix: state 204 (released)", next);
            Assert.Contains("connecting to http://127.0.0.1", next.Split("> tap Forward")[0]);
            var seek = Phone.After(output, "network on");
            // The seek must come after the playing state; seek is passed as the message so a
            // failure prints that log.
            Assert.True(seek.IndexOf("state 203 (playing)") < seek.IndexOf("SeldaNix: seek to 5000 ms"), seek);
            Assert.Contains("[News] Stop: episode ended: Harbour fire", seek);
            // Ending the last episode also releases the wifi lock.
            Assert.Contains("wifi lock released", seek);
        }

        [Fact]
        public void MutingAPlayingStreamPausesTheApp()
        {
            // Eight volume-down presses are expected to bring the stream volume to 0 of 15.
            var keys = Enumerable.Repeat("key VolumeDown", 8);
            var output = Phone.Run("", new[] { "tab 2", PlayLive, "wait 1.5" }.Concat(keys).Concat(new[] { "wait 0.5", "screen" }).ToArray());
            var s = Screens(output)[0];
            // At zero volume the app pauses, and its notification offers Play again.
            Assert.Contains("label: Paused", s);
            Assert.Contains("label: Volume 0/15", s);
            Assert.Contains("notification 1: LANTEMEX TeleRadyo | Morning Drive [Play]", s);
        }
    }
}
