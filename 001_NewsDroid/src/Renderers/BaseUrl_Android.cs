/*
 * Supplies the news website domain constant as the base URL through the Xamarin.Forms dependency
 * service.
 */
using News.Models;

[assembly: Xamarin.Forms.Dependency(typeof(News.Droid.Renderers.BaseUrl_Android))]
namespace News.Droid.Renderers
{
    public class BaseUrl_Android : IBaseUrl
    {
        public string Get()
        {
            return News.Data.Constants.NewsWebsiteDomain;
        }
    }
}
