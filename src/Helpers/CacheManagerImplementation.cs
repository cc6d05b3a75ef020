/*
 * Clearing here means removing every cookie held by Android's shared WebView CookieManager; no
 * other cached data is touched.
 */
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Webkit;
using BriviRix.Models;
using Xamarin.Forms;

namespace BriviRix.Droid.Helpers
{
    public class CacheManagerImplementation : ICacheManager
    {
        public void Clear()
        {
            CookieManager.Instance.RemoveAllCookie();
        }
    }
}
