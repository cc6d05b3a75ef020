/*
 * Exercises the app end to end on the stubbed host. A class fixture starts the launcher activity
 * once and waits until MainActivity is in front. Each test then drives the app through
 * MessagingCenter, intents, broadcasts and DependencyService lookups. All tests share one process:
 * the started service, MessagingCenter subscriptions, cookies and the foreground activity. For
 * that reason several tests put back what they change, by unsubscribing, answering outstanding
 * readings or bringing MainActivity to the front again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Webkit;
using BriviRix.Droid;
using BriviRix.Droid.Helpers;
using BriviRix.Droid.Services;
using BriviRix.Models;
using BriviRix.Services;
using SkiaSharp;
using Xamarin.Forms;
using Xunit;
using Application = Android.App.Application;

namespace Tests
{
    /// <summary>Starts the app once, as the launcher does, and waits for MainActivity.</summary>
    public class StartedApp
    {
        public StartedApp()
        {
            // Picks the one type whose Activity attribute sets MainLauncher, as the launcher
            // would. Single throws if there is none or more than one.
            Type launcher = typeof(MainActivity).Assembly.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Application.Context.StartActivity(new Intent(Application.Context, launcher));
            // Waits at most 10 seconds. If MainActivity never comes to the front, the wait ends
            // quietly and the first check of Activity.Foreground fails instead.
            SpinWait.SpinUntil(() => Activity.Foreground is MainActivity, 10000);
        }
    }

    public class AppTests : IClassFixture<StartedApp>
    {
        readonly Context context = Application.Context;

        /// <summary>
        /// Sends as the test class; the app's handlers still receive it because they subscribe with
        /// sender type object.
        /// </summary>
        void Send(string message, string deviceId) => MessagingCenter.Send<object, string>(this, message, deviceId);

        [Fact]
        public void StartShowsMainActivityWithItsHelpersRegistered()
        {
            Assert.IsType<MainActivity>(Activity.Foreground);
            Assert.IsType<AppStateManager>(DependencyService.Get<IAppStateManager>());
            Assert.IsType<CacheManagerImplementation>(DependencyService.Get<ICacheManager>());
            Assert.IsType<ImageCompression>(DependencyService.Get<IImageCompressionService>());
            Assert.IsType<AndroidClientFactory>(DependencyService.Get<IHttpClientFactory>());
        }

        [Fact]
        public void ServiceAsksPairedDevicesForReadingsOnceAScan()
        {
            var asked = new List<string>();
            MessagingCenter.Subscribe<object, string>(this, "ReadDevice", (sender, deviceId) => asked.Add(deviceId));
            var intent = new Intent(context, typeof(DeviceBackgroundService));
            Send("DevicePairing", "T1");
            // Two starts of the same service are expected to ask for T1 only once, because T1's
            // first reading is still unanswered at the second start.
            context.StartService(intent);
            context.StartService(intent);
            Assert.Equal(new[] { "T1" }, asked);

            // After the reading, a recreated service scans again; one pairing still gives one reading asked.
            Send("DeviceReading", "T1");
            Send("DevicePairing", "T2");
            // Constructing the service directly mirrors Android recreating a sticky service. It
            // must return Sticky and, with T1 answered, ask T1 and T2 once each.
            Assert.Equal(StartCommandResult.Sticky, new DeviceBackgroundService().OnStartCommand(intent, 0, 0));
            Assert.Equal(new[] { "T1", "T1", "T2" }, asked);
            MessagingCenter.Unsubscribe<object, string>(this, "ReadDevice");
            // Answers both outstanding readings so that no device is left awaited for later tests.
            Send("DeviceReading", "T1");
            Send("DeviceReading", "T2");
        }

        [Fact]
        public void BroadcastRenewsAccessToken()
        {
            string text = null;
            MessagingCenter.Subscribe<object, string>(this, "RenewAccessToken", (sender, message) => text = message);
            // The stub delivers the broadcast synchronously, so text is already set when the
            // assertion runs.
            context.SendBroadcast(new Intent(context, typeof(BackgroundReceiver)));
            Assert.Equal("Hello from Android", text);
        }

        [Fact]
        public void ImageIsCompressedToJpegOfTheSameSize()
        {
            // Draws a real 64x48 picture and encodes it as PNG, so compression has to decode and
            // re-encode actual pixels.
            using var drawn = new SKBitmap(64, 48);
            using (var canvas = new SKCanvas(drawn))
                canvas.DrawCircle(30, 20, 15, new SKPaint { Color = SKColors.Orange });
            byte[] png = drawn.Encode(SKEncodedImageFormat.Png, 100).ToArray();
            var compression = DependencyService.Get<IImageCompressionService>();

            byte[] low = compression.CompressImage(png, null, 10);
            using var decoded = SKBitmap.Decode(low);
            // FF D8 is the JPEG start-of-image marker, so the PNG input must come out as JPEG.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, low[..2]);
            Assert.Equal((64, 48), (decoded.Width, decoded.Height));
            // At quality 10 the same picture must take fewer bytes than at quality 90.
            Assert.True(low.Length < compression.CompressImage(png, null, 90).Length);
            Assert.Throws<NullReferenceException>(() => compression.CompressImage(new byte[] { 1, 2, 3 }, null, 50));
        }

        [Fact]
        public void AppIsInBackgroundOnlyAfterMovingTaskToBack()
        {
            var state = DependencyService.Get<IAppStateManager>();
            Assert.False(state.IsApplicationInBackground());
            // In the stub, moving the task back only clears Activity.Foreground.
            Activity.Foreground.MoveTaskToBack(true);
            Assert.True(state.IsApplicationInBackground());
            // Brings MainActivity back so Foreground is set again for tests that expect the app in
            // front.
            context.StartActivity(new Intent(context, typeof(MainActivity)));
        }

        [Fact]
        public void VersionIsReadFromTheManifest()
        {
            // The expected values are the versionName and versionCode that the stubbed
            // PackageManager reads from the test manifest.
            Assert.Equal("1.0", DependencyService.Get<IAppVersion>().GetVersion());
            Assert.Equal(1, DependencyService.Get<IAppVersion>().GetBuild());
        }

        [Fact]
        public void DatabaseIsInItsOwnFolderUnderDocuments()
        {
            string path = DependencyService.Get<IDBPath>().GetPlatformDBPath();
            Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "solmemex", "solmemex.db"), path);
            // Returning the path must also leave its solmemex folder already created.
            Assert.True(Path.IsPathRooted(path) && Directory.Exists(Path.GetDirectoryName(path)));
        }

        [Fact]
        public void ClearRemovesCookiesOfEverySite()
        {
            CookieManager.Instance.SetCookie("https://a.example", "session=1");
            CookieManager.Instance.SetCookie("https://b.example", "token=2");
            DependencyService.Get<ICacheManager>().Clear();
            // The ?? makes one assertion cover both sites: the result is null only if both cookies
            // are gone.
            Assert.Null(CookieManager.Instance.GetCookie("https://a.example") ?? CookieManager.Instance.GetCookie("https://b.example"));
        }

        [Fact]
        public void EachClientIsNew()
        {
            var factory = DependencyService.Get<IHttpClientFactory>();
            // Asking twice for the same name must yield two distinct client objects.
            Assert.NotSame(factory.CreateClient("api"), factory.CreateClient("api"));
        }
    }
}
