/*
 * GetToken ignores everything and always returns the same fixed text saying no token could be
 * obtained.
 */
namespace News.Droid.Helpers
{
    public class FCM
    {
        public static string GetToken()
        {
            return "FCM: Unable to get FirebaseToken";
        }
    }
}
