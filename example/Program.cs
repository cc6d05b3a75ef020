// Plays the Android host's part: the launcher, the health devices named as arguments, Android's
// restart of the sticky service and the system's broadcast to BackgroundReceiver.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using BriviRix.Droid;
using BriviRix.Droid.Services;
using Xamarin.Forms;

Context context = Android.App.Application.Context;
Type launcher = typeof(MainActivity).Assembly.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
context.StartActivity(new Intent(context, launcher));
SpinWait.SpinUntil(() => Activity.Foreground is MainActivity);

object host = new object();
MessagingCenter.Subscribe<object, string>(host, "ReadDevice", (sender, deviceId) =>
{
    Console.WriteLine($"{deviceId}: ReadDevice, answered with DeviceReading");
    MessagingCenter.Send<object, string>(host, "DeviceReading", deviceId);
});
MessagingCenter.Subscribe<object, string>(host, "RenewAccessToken", (sender, text) => Console.WriteLine($"RenewAccessToken: {text}"));
foreach (string deviceId in args)
{
    Console.WriteLine($"{deviceId}: DevicePairing");
    MessagingCenter.Send<object, string>(host, "DevicePairing", deviceId);
}

// A sticky service that Android killed is restarted as a new service object.
Console.WriteLine($"I/ActivityManager: Restart service DeviceBackgroundService: {new DeviceBackgroundService().OnStartCommand(null, 0, 0)}");
context.SendBroadcast(new Intent(context, typeof(BackgroundReceiver)));
