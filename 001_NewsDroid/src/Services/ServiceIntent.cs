/*
 * Carries out the transport buttons of the playback notification. AudioSource builds each button
 * as a PendingIntent to this service whose action is one of the NotificationController strings,
 * and OnHandleIntent maps that action onto App's audio stream calls. NotificationController holds
 * these strings so that the notification, this service and AudioSource.OnStartCommand compare the
 * same values.
 */
using Android.App;
using Android.Content;
using News.Models;
using News.Services;
using System;

namespace News.Droid.Services
{
    [Service(Exported = true)]
    public class ServiceIntent : IntentService
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0060:Remove unused parameter", Justification = "<Pending>")]
        protected override void OnHandleIntent(Intent intent)
        {
            try
            {
                string action = intent.Action;
                // Read once up front because Prev and Next take the current track; the other
                // actions ignore it.
                Track track = App.AudioService.CurrentTrack;

                // Actions are compared by string equality with the NotificationController
                // constants, so the seek action and any unknown action match no branch and do
                // nothing.
                if (action == NotificationController.ActionPlay)
                {
                    App.PlayAudioStream();
                }
                else if (action == NotificationController.ActionPause)
                {
                    App.PauseAudioStream();
                }
                else if (action == NotificationController.ActionStop)
                {
                    App.StopAudioStream();
                    // CloseAllModal is not awaited, so this method returns before the modal pages
                    // have closed.
                    CloseAllModal();
                }
                else if (action == NotificationController.ActionPrev)
                {
                    App.PrevAudioStream(track);
                }
                else if (action == NotificationController.ActionNext)
                {
                    App.NextAudioStream(track);
                }
                else if (action == NotificationController.ActionRewind)
                {
                    App.RewindAudioStream();
                }
                else if (action == NotificationController.ActionForward)
                {
                    App.ForwardAudioStream();
                }
                else if (action == NotificationController.ActionEmpty)
                {
                    App.EmptiedAudioStream();
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription("ServiceIntent", "OnHandleIntent", e);
            }
        }

        /// <summary>
        /// Closes the modal pages only while the live page or the player page is active, and logs
        /// any failure instead of rethrowing it.
        /// </summary>
        private async void CloseAllModal()
        {
            try
            {
                ViewNavigationService navigationService = App.NavigationService;
                if (navigationService.LivePageActive ||
                    navigationService.PlayerPageActive)
                {
                    await navigationService.CloseAllModal();
                }
            }
            catch (Exception e)
            {
                App.ExceptionDescription("ServiceIntent", "CloseAllModal", e);
            }
        }
    }
    public class NotificationController
    {
        public const string ActionPlay = "com.news.PLAY";
        public const string ActionPause = "com.news.PAUSE";
        public const string ActionStop = "com.news.STOP";
        public const string ActionNext = "com.news.NEXT";
        public const string ActionPrev = "com.news.PREV";
        public const string ActionSeek = "com.news.SEEK";
        public const string ActionEmpty = "com.news.EMPTY";
        public const string ActionForward = "com.news.FORWARD";
        public const string ActionRewind = "com.news.REWIND";
    }
}
