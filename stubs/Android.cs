// Stand-in for the Android host (Mono.Android, AndroidX), which can't run here: only the members that
// the app, the example and the tests call. Activities, services and receivers run in this process;
// drawing calls do nothing, as no renderer is rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using SkiaSharp;

namespace Android
{
    public static class Resource { public static class Attribute { public const int ProgressBarStyleHorizontal = 16842872; } }
}

namespace Android.Animation { }

namespace Android.App
{
    public class ActivityAttribute : System.Attribute { public string Label, Icon, Theme; public bool MainLauncher, NoHistory; }
    public class ServiceAttribute : System.Attribute { public string Label; }

    public class Activity : Android.Content.Context
    {
        /// <summary>Null while the app is in the background.</summary>
        public static Activity Foreground { get; private set; }
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        public void AddContentView(View view, ViewGroup.LayoutParams layoutParams) { }

        /// <summary>
        /// Unlike Android, nonRoot is ignored and the move is always reported as done. Only
        /// Foreground is cleared; no OnPause or OnStop runs.
        /// </summary>
        public bool MoveTaskToBack(bool nonRoot)
        {
            Foreground = null;
            return true;
        }

        internal void Launch()
        {
            OnCreate(null);
            OnResume();
            Foreground = this;
        }
    }

    public class Application : Android.Content.Context
    {
        /// <summary>The app's one context; on first use the app gets a private HOME with Documents.</summary>
        public static Android.Content.Context Context { get; }

        static Application()
        {
            string home = Path.Combine(AppContext.BaseDirectory, "data");
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Environment.SetEnvironmentVariable("HOME", home);
            Context = new Application();
        }
    }

    public abstract class Service : Android.Content.Context
    {
        public abstract StartCommandResult OnStartCommand(Android.Content.Intent intent, StartCommandFlags flags, int startId);
        public virtual void OnDestroy() { }
        public abstract IBinder OnBind(Android.Content.Intent intent);
        /// <summary>
        /// Does nothing here, so the service stays registered and is reused by the next
        /// StartService. Android would stop and destroy it.
        /// </summary>
        public void StopSelf() { }
    }

    public enum StartCommandResult { Sticky = 1 }
    public enum StartCommandFlags { }
    public enum Importance { Foreground = 100, Background = 400 }

    public class ActivityManager
    {
        public class RunningAppProcessInfo { public Importance Importance { get; set; } }

        public static void GetMyMemoryState(RunningAppProcessInfo outState)
        {
            outState.Importance = Activity.Foreground != null ? Importance.Foreground : Importance.Background;
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity { }
}

namespace Android.Content
{
    public class BroadcastReceiverAttribute : System.Attribute { public bool Enabled; }

    public abstract class BroadcastReceiver
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class Intent
    {
        internal readonly Type Component;
        public Intent(Context packageContext, Type type) => Component = type;
    }

    public class Context
    {
        public const string PowerService = "power";
        static readonly PowerManager powerManager = new PowerManager();
        static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service>();
        static int lastStartId;

        public Context ApplicationContext => Application.Context;
        public string PackageName => (string)PackageManager.Manifest.Attribute("package");
        public PackageManager PackageManager { get; } = new PackageManager();
        /// <summary>
        /// Any name but PowerService gives null here, whereas Android returns its other system
        /// services too.
        /// </summary>
        public object GetSystemService(string name) => name == PowerService ? powerManager : null;

        /// <summary>
        /// Runs OnCreate and OnResume synchronously and returns the activity. Android's
        /// StartActivity returns void and launches later.
        /// </summary>
        public Activity StartActivity(Intent intent)
        {
            Console.WriteLine($"I/ActivityManager: START {intent.Component.Name}");
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Launch();
            return activity;
        }

        /// <summary>
        /// Calls OnStartCommand synchronously with flags 0, whereas Android delivers it later on
        /// the main thread.
        /// </summary>
        public void StartService(Intent intent)
        {
            if (!services.TryGetValue(intent.Component, out Service service))
            {
                services[intent.Component] = service = (Service)Activator.CreateInstance(intent.Component);
            }
            Console.WriteLine($"I/ActivityManager: Start service {intent.Component.Name}: {service.OnStartCommand(intent, 0, ++lastStartId)}");
        }

        /// <summary>
        /// Calls OnReceive on a new receiver at once, ignoring BroadcastReceiverAttribute.Enabled.
        /// Android delivers broadcasts asynchronously.
        /// </summary>
        public void SendBroadcast(Intent intent)
        {
            ((BroadcastReceiver)Activator.CreateInstance(intent.Component)).OnReceive(this, intent);
        }
    }
}

namespace Android.Content.PM
{
    public class PackageManager
    {
        internal static readonly XElement Manifest = XElement.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml"));
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        public PackageInfo GetPackageInfo(string packageName, int flags) => new PackageInfo
        {
            VersionName = (string)Manifest.Attribute(android + "versionName"),
            VersionCode = (int)Manifest.Attribute(android + "versionCode"),
        };
    }

    public class PackageInfo { public string VersionName; public int VersionCode; }
}

namespace Android.Content.Res
{
    public class ColorStateList { public static ColorStateList ValueOf(Color color) => new ColorStateList(); }
}

namespace Android.OS
{
    public class Bundle { }
    public interface IBinder { }
    public enum WakeLockFlags { Partial = 1 }

    public class PowerManager
    {
        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag) => new WakeLock();

        public class WakeLock
        {
            public bool IsHeld { get; private set; }
            public void Acquire() => IsHeld = true;
            /// <summary>
            /// Clears IsHeld at once. Android's wake locks are reference-counted by default, so
            /// there two Acquires need two Releases.
            /// </summary>
            public void Release() => IsHeld = false;
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager { public static void UpdateIdValues() { } }
}

namespace Android.Util
{
    public interface IAttributeSet { }

    public static class Log { public static void Debug(string tag, string msg) => Console.WriteLine($"D/{tag}: {msg}"); }
}

namespace Android.Graphics
{
    public readonly record struct Color(int R, int G, int B, int A = 255) { public static Color Orange => new Color(255, 165, 0); }
    public class PorterDuff { public enum Mode { SrcIn } }

    public class Bitmap : IDisposable
    {
        internal SKBitmap Pixels;
        public void Dispose() => Pixels?.Dispose();
        public enum CompressFormat { Jpeg }

        public bool Compress(CompressFormat format, int quality, Stream stream) =>
            Pixels.Encode(stream, Enum.Parse<SKEncodedImageFormat>(format.ToString()), quality);
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            using SKCodec codec = SKCodec.Create(new MemoryStream(data, offset, length));
            return codec == null ? null : new Bitmap { Pixels = SKBitmap.Decode(codec) };
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable { public void SetColorFilter(Color color, PorterDuff.Mode mode) { } }
}

namespace Android.Views
{
    public class View
    {
        public float ScaleY { get; set; }
        public void SetBackgroundColor(Color color) { }
        public void SetOutlineAmbientShadowColor(Color color) { }
    }

    public class ViewGroup : View
    {
        public class LayoutParams
        {
            public const int MatchParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { }
        }
    }
}

namespace Android.Widget
{
    public enum LayoutRules { AlignParentBottom = 12 }

    public class ProgressBar : View
    {
        public ProgressBar(Android.Content.Context context, IAttributeSet attrs, int defStyleAttr) { }
        public Android.Graphics.Drawables.Drawable ProgressDrawable { get; } = new Android.Graphics.Drawables.Drawable();
        public Android.Content.Res.ColorStateList ProgressTintList { get; set; }
        public void SetProgress(int progress, bool animate) => Console.WriteLine($"ProgressBar: {progress}");
    }

    public class RelativeLayout : ViewGroup
    {
        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public void AddRule(LayoutRules verb) { }
        }
    }
}

namespace Android.Webkit
{
    public class CookieManager
    {
        public static CookieManager Instance { get; } = new CookieManager();
        readonly Dictionary<string, string> cookies = new Dictionary<string, string>();
        /// <summary>
        /// Appends even a cookie whose name already exists, keyed by the exact URL. Android
        /// replaces a same-named cookie for the matching domain.
        /// </summary>
        public void SetCookie(string url, string value) => cookies[url] = cookies.TryGetValue(url, out var set) ? set + "; " + value : value;
        public string GetCookie(string url) => cookies.GetValueOrDefault(url);
        public void RemoveAllCookie() => cookies.Clear();
    }
}
