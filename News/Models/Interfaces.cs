/*
 * Contracts that shared code calls for audio, volume, speech input, toasts, the status bar, ad id,
 * device level, base URL and remote config. Callers fetch them through App.Dep with ?., so a
 * missing service skips the call.
 */
using System.Threading.Tasks;

namespace News.Models
{
    // Platform services, implemented on the Android side and reached through DependencyService.
    public interface IAudioStreaming
    {
        void Play(Track track = null);
        void Pause();
        void Stop();
        bool IsPlaying();
        /// <summary>
        /// AudioService.PlayTrack calls this before switching to a different stream.
        /// </summary>
        void EmptiedPlayer();
        /// <summary>
        /// The position is in seconds; AudioService.SeekTo casts its double to float.
        /// </summary>
        void Seek(float value);
        void RemoveNotification();
    }

    public interface IVolumeControl
    {
        void SetVolume(int value);
        int GetVolume();
        /// <summary>
        /// ViewNavigationService.RefreshVolume reads this together with GetVolume; a volume of 0
        /// pauses a playing stream.
        /// </summary>
        int GetMax();
    }

    public interface ISpeechToText
    {
        void StartSpeechToText();
        void StopSpeechToText();
    }

    public interface IMessage
    {
        void LongAlert(string message);
        void ShortAlert(string message);
    }

    public interface IStatusBar
    {
        void show();
        void hide();
    }

    public interface IAdInfo
    {
        void RefreshInfo();
        string GetAdvertisementId();
    }

    public interface IDeviceLevel
    {
        bool ShouldForceUpdate(string expectedLevel);
    }

    public interface IBaseUrl
    {
        string Get();
    }

    public interface IRemoteConfig
    {
        Task Refresh();
        Task<UpdateConfigurePlatform> GetForceUpdate(string key);
        Task<T> GetRemoteObject<T>(string key) where T : class;
        /// <summary>
        /// AudioService's constructor uses this synchronous form to fill the episode list.
        /// </summary>
        T GetNonAsyncRemoteObject<T>(string key) where T : class;
        string GetString(string key);
        double GetNumber(string key);
        bool GetBool(string key);
    }
}
