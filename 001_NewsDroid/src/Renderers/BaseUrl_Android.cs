using News.Models;

namespace News.Droid.Renderers
{
    /// <summary>
    /// Returns the shared constant, so the Android base address always matches the shared code.
    /// </summary>
    public class BaseUrl_Android : IBaseUrl
    {
        public string Get()
        {
            return News.Data.Constants.NewsWebsiteDomain;
        }
    }
}
