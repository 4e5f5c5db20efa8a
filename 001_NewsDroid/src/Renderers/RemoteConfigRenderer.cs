/*
 * Implements IRemoteConfig on Android over Firebase Remote Config and registers it with the
 * Xamarin.Forms dependency service. The constructor takes the shared Firebase instance, applies
 * default settings and loads default values from an XML resource. Refresh fetches using an
 * expiration supplied by App.ArticlesService, then activates the result. GetForceUpdate and
 * GetRemoteObject refresh before reading, while the other getters read whatever values are
 * currently active. Each member catches exceptions and reports them through
 * App.ExceptionDescription with a tag and method name; members with a result then return a
 * fallback of null, empty string, zero or false.
 */
using Newtonsoft.Json;
using System;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms.Platform.Android;
using News.Data;
using News.Droid.Renderers;
using News.Models;

[assembly: Xamarin.Forms.Dependency(typeof(RemoteConfigRenderer))]
namespace News.Droid.Renderers
{
    public class RemoteConfigRenderer : IRemoteConfig
    {
        /// <summary>
        /// Passed to App.ExceptionDescription so reports from this class can be told apart.
        /// </summary>
        String TAG = "android_RemoteConfigRenderer";

        /// <summary>
        /// Stays null if the constructor throws; later calls then throw, and their own catch blocks
        /// report the error and return a fallback.
        /// </summary>
        Firebase.RemoteConfig.FirebaseRemoteConfig _firebaseRemoteConfig;

        public RemoteConfigRenderer()
        {
            try
            {
                _firebaseRemoteConfig = Firebase.RemoteConfig.FirebaseRemoteConfig.Instance;

                var configSettings = new Firebase.RemoteConfig.FirebaseRemoteConfigSettings.Builder().Build();

                _firebaseRemoteConfig.SetConfigSettingsAsync(configSettings);

                _firebaseRemoteConfig.SetDefaultsAsync(Resource.Xml.remote_config_defaults);
            }
            catch (Exception ex)
            {
                App.ExceptionDescription(TAG, "RemoteConfigRenderer", ex);
            }
        }

        public async Task Refresh()
        {
            try
            {
                int expiration = await App.ArticlesService.GetRemoteExpiration();

                // The expiration is the cache lifetime in seconds handed to Firebase, so a fetch
                // inside that window can reuse cached values.
                await _firebaseRemoteConfig.FetchAsync(expiration);

                // Fetched values become visible to the Get calls only after activation.
                _firebaseRemoteConfig.Activate();
            }
            catch (Exception ex)
            {
                App.ExceptionDescription(TAG, "Refresh", ex);
            }
        }

        public async Task<UpdateConfigurePlatform> GetForceUpdate(string key)
        {
            // With a count of 2, failing attempts see 2, 1, 0 and then -1, so the loop fetches
            // four times before giving up.
            var numberOfTries = Constants.MaxTimeoutException;

            try
            {
                while (true)
                {
                    await Refresh();

                    // Every field is read from a key made of the given prefix plus a fixed suffix,
                    // such as key + "_isForceUpdate".
                    var shouldForceUpdate = _firebaseRemoteConfig.GetBoolean($"{key}_isForceUpdate");
                    var shouldAllowToSkip = _firebaseRemoteConfig.GetBoolean($"{key}_shouldAllowToSkip");
                    var isExceptionEnabled = _firebaseRemoteConfig.GetBoolean($"{key}_isExceptionEnabled");
                    // Read as a double and truncated by the int cast below, so 42.9 becomes 42.
                    var build = _firebaseRemoteConfig.GetDouble($"{key}_build");
                    var shouldNotForceLevel = _firebaseRemoteConfig.GetString($"{key}_shouldNotForceLevel");
                    var version = _firebaseRemoteConfig.GetString($"{key}_version");
                    var title = _firebaseRemoteConfig.GetString($"{key}_title");
                    var description = _firebaseRemoteConfig.GetString($"{key}_description");
                    var storeUrl = _firebaseRemoteConfig.GetString($"{key}_storeUrl");

                    // An empty version is treated as config that has not arrived yet, and the loop
                    // refreshes and reads again.
                    if (version != string.Empty)
                        return new UpdateConfigurePlatform
                        {
                            shouldForceUpdate = shouldForceUpdate,
                            shouldAllowToSkip = shouldAllowToSkip,
                            isExceptionEnabled = isExceptionEnabled,
                            shouldNotForceLevel = shouldNotForceLevel,
                            build = (int)build,
                            title = title,
                            text = description,
                            version = version,
                            storeUrl = storeUrl
                        };

                    if (numberOfTries < 0)
                        break;
                    numberOfTries--;
                }

            }
            catch (Exception ex)
            {
                App.ExceptionDescription(TAG, "GetForceUpdate", ex);
            }

            // Reached when the retries run out or an exception is caught.
            return null;
        }

        public async Task<T> GetRemoteObject<T>(string key) where T : class
        {
            try
            {
                // Refreshing first means the JSON comes from the latest fetch rather than from
                // stale values.
                await Refresh();

                var jsonString = this._firebaseRemoteConfig.GetString(key);

                // Malformed JSON throws here and is caught, so the caller gets null.
                return JsonConvert.DeserializeObject<T>(jsonString);
            }
            catch (Exception ex)
            {
                App.ExceptionDescription(TAG, "GetRemoteObject", ex);
            }


            return null;
        }

        /// <summary>
        /// Skips Refresh, so it returns the last activated value or the XML default.
        /// </summary>
        public T GetNonAsyncRemoteObject<T>(string key) where T : class
        {
            try
            {
                var jsonString = this._firebaseRemoteConfig.GetString(key);

                return JsonConvert.DeserializeObject<T>(jsonString);
            }
            catch (Exception ex)
            {
                App.ExceptionDescription(TAG, "GetNonAsyncRemoteObject", ex);
            }


            return null;
        }

        public string GetString(string key)
        {
            try
            {
                return _firebaseRemoteConfig.GetString(key);
            }
            catch (Exception ex)
            {
                App.ExceptionDescription(TAG, "GetString", ex);
            }

            return string.Empty;
        }

        public double GetNumber(string key)
        {
            try
            {
                return _firebaseRemoteConfig.GetDouble(key);
            }
            catch (Exception ex)
            {
                App.ExceptionDescription(TAG, "GetNumber", ex);
            }

            return 0;
        }

        public bool GetBool(string key)
        {
            try
            {
                return _firebaseRemoteConfig.GetBoolean(key);
            }
            catch (Exception ex)
            {
                App.ExceptionDescription(TAG, "GetBool", ex);
            }

            return false;
        }
    }
}
