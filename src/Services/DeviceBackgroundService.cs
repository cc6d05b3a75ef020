/*
 * Runs a sticky Android service that, on start, subscribes to device pairing and reading messages
 * once and then starts syncing through the subscription service. It also defines a broadcast
 * receiver that forwards a token-renewal request to shared code through MessagingCenter.
 */
using Android.App;
using Android.Content;
using Android.OS;
using BriviRix.Services;
using Plugin.LocalNotifications;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BriviRix.Droid.Services
{
    [Service(Label = "SolmemexBackgroundService")]
    public class DeviceBackgroundService : Service
    {
        ISubscriptionService service;
        bool isStarted { get; set; }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            service = DependencyService.Resolve<SubscriptionService>();

            // Subscribing needs both flags false: isStarted guards repeat start commands on this
            // instance, while the flag held by the subscription service guards against subscribing
            // again when it already reports started.
            if (!isStarted && !service.GetServiceStartFlag())
            {
                isStarted = true;

                service.SubscribeToDevicePairingMessage();
                service.SubscribeToDeviceReadingMessage();
                service.SetServiceStartFlag(true);
            }

            // Sync is started on every start command, not only the first, unless a scan is already
            // running.
            if (!service.IsScanning())
            {
                service.StartAllSync();
            }
            // Sticky asks Android to recreate the service after it is killed and call this method
            // again, then with a null intent.
            return StartCommandResult.Sticky;
        }
        public override void OnDestroy()
        {
            StopSelf();
            base.OnDestroy();
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }
    }

    [BroadcastReceiver(Enabled = true)]
    public class BackgroundReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            // A partial wake lock keeps the CPU awake while the message is sent.
            PowerManager.WakeLock wakeLock = (context.GetSystemService(Context.PowerService) as PowerManager).NewWakeLock(WakeLockFlags.Partial, nameof(BackgroundReceiver));
            wakeLock.Acquire();

            MessagingCenter.Send<object, string>(this, "RenewAccessToken", "Hello from Android");

            wakeLock.Release();
        }
    }
}
