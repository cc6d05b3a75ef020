/*
 * Shows a launcher splash activity with a horizontal progress bar, fills the bar from a
 * thread-pool thread over about one second, then waits one more second and opens MainActivity.
 * Because of NoHistory, the splash leaves the back stack once the user moves on, so pressing Back
 * in MainActivity does not return here.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Content.Res;
using AndroidX.AppCompat.App;
using Xamarin.Forms.Platform.Android;
using Android.Graphics;
using Xamarin.Forms;
using System.Threading.Tasks;
using System;
using System.Threading;
using Android.Util;
using Android.Animation;
using Android.Views;
using Android.Widget;
using ProgressBar = Android.Widget.ProgressBar;
using RelativeLayout = Android.Widget.RelativeLayout;

namespace BriviRix.Droid
{
    [Activity(Label = "Solmemex Health", Icon = "@drawable/icon", Theme = "@style/splashscreen", MainLauncher = true,
              NoHistory = true)]
    public class SplashScreen : AndroidX.AppCompat.App.AppCompatActivity
    {
        /// <summary>
        /// Tag used in the debug logs, for example "X:SplashScreen".
        /// </summary>
        static readonly string TAG = "X:" + typeof(SplashScreen).Name;
        ProgressBar mProgress;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            mProgress = new ProgressBar(this, null, Android.Resource.Attribute.ProgressBarStyleHorizontal);
            mProgress.SetBackgroundColor(Xamarin.Forms.Color.Navy.ToAndroid());
            mProgress.ProgressDrawable.SetColorFilter(Xamarin.Forms.Color.Orange.ToAndroid(), PorterDuff.Mode.SrcIn);
            mProgress.ProgressTintList = ColorStateList.ValueOf(Xamarin.Forms.Color.FromRgb(182, 231, 233).ToAndroid());
            // The horizontal bar is thin by default; a vertical scale of 5 draws it five times as
            // tall.
            mProgress.ScaleY = 5;
            mProgress.SetOutlineAmbientShadowColor(Android.Graphics.Color.Orange);
            var progressBarParams = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent,
            RelativeLayout.LayoutParams.WrapContent);
            progressBarParams.AddRule(LayoutRules.AlignParentBottom);
            this.AddContentView(mProgress, progressBarParams);
            // The progress loop runs off the UI thread so its sleeps do not hold up OnCreate and
            // the first frame.
            ThreadPool.QueueUserWorkItem(o => LoadActivity());
        }
        void LoadActivity()
        {
            try
            {
                // Ten steps of 100 ms each: progress goes 0, 10, …, 90 and never reaches 100
                // before startup moves on.
                for (int i = 0; i < 100; i += 10)
                {
                    System.Threading.Thread.Sleep(100);
                    mProgress.SetProgress(i, true);
                }
            }
            catch (Exception) { }
            finally
            {
                // Placing this in finally means MainActivity is still launched even when a
                // progress update throws, since the empty catch swallows the exception.
                Task.Factory.StartNew(() => SimulateStartup());
            }
        }
        protected override void OnResume()
        {
            base.OnResume();
        }

        // Launches the startup task
        async void SimulateStartup()
        {
            Log.Debug(TAG, "Performing some startup work that takes a bit of time.");
            await Task.Delay(1000); // Simulate a bit of startup work.
            Log.Debug(TAG, "Startup work is finished - starting MainActivity.");
            // An explicit intent built from the application context and the activity type opens
            // MainActivity, and this splash is then dropped because of NoHistory.
            StartActivity(new Intent(ApplicationContext, typeof(MainActivity)));
        }
    }
}
