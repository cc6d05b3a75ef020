/*
 * Starts the Android app. OnCreate first runs Forms.Init, so that later DependencyService lookups
 * can scan the loaded assemblies. It then registers the Android helpers under their shared
 * interfaces and starts DeviceBackgroundService through an intent.
 */
using Android.App;
using Android.Content;
using Android.OS;
using BriviRix.Droid.Helpers;
using BriviRix.Droid.Services;
using BriviRix.Models;
using BriviRix.Services;
using System.Net.Http;
using Xamarin.Forms;

namespace BriviRix.Droid
{
    [Activity]
    public class MainActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Xamarin.Forms.Platform.Android.Forms.Init(this, savedInstanceState);

            DependencyService.Register<IAppStateManager, AppStateManager>();
            DependencyService.Register<ICacheManager, CacheManagerImplementation>();
            DependencyService.Register<IImageCompressionService, ImageCompression>();
            DependencyService.Register<IHttpClientFactory, AndroidClientFactory>();

            StartService(new Intent(this, typeof(DeviceBackgroundService)));
        }
    }
}
