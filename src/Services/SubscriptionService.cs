/*
 * Tracks devices through MessagingCenter. Each "DevicePairing" adds an id to the paired set.
 * StartAllSync copies every paired id into the awaited set and sends "ReadDevice" for it. Each
 * "DeviceReading" removes that id from the awaited set, and IsScanning is true while any reading
 * is still awaited. Both Subscribe methods must be called before messages arrive, since
 * MessagingCenter does not keep earlier messages. The start flag is only stored here for callers
 * to read.
 */
using System.Collections.Generic;
using Xamarin.Forms;

[assembly: Dependency(typeof(BriviRix.Services.SubscriptionService))]
namespace BriviRix.Services
{
    /// <summary>Keeps the paired devices and those of a scan whose reading is still awaited.</summary>
    public class SubscriptionService : ISubscriptionService
    {
        readonly HashSet<string> pairedDevices = new HashSet<string>();
        readonly HashSet<string> awaitedDevices = new HashSet<string>();
        bool serviceStarted;

        public bool GetServiceStartFlag()
        {
            return serviceStarted;
        }

        public void SetServiceStartFlag(bool started)
        {
            serviceStarted = started;
        }

        public void SubscribeToDevicePairingMessage()
        {
            // Because pairedDevices is a HashSet, a device paired twice counts once and is asked
            // for one reading per sync.
            MessagingCenter.Subscribe<object, string>(this, "DevicePairing", (sender, deviceId) => pairedDevices.Add(deviceId));
        }

        public void SubscribeToDeviceReadingMessage()
        {
            MessagingCenter.Subscribe<object, string>(this, "DeviceReading", (sender, deviceId) => awaitedDevices.Remove(deviceId));
        }

        public void StartAllSync()
        {
            foreach (string deviceId in pairedDevices)
            {
                // The id is added before ReadDevice is sent, so a reading answered synchronously,
                // as the example's host does, removes it again at once.
                awaitedDevices.Add(deviceId);
                MessagingCenter.Send<object, string>(this, "ReadDevice", deviceId);
            }
        }

        public bool IsScanning()
        {
            return awaitedDevices.Count > 0;
        }
    }
}
