/*
 * Contract for device sync: a start flag, two message subscriptions, starting sync, and whether
 * readings are pending.
 */
namespace BriviRix.Services
{
    public interface ISubscriptionService
    {
        bool GetServiceStartFlag();
        void SetServiceStartFlag(bool started);
        void SubscribeToDevicePairingMessage();
        void SubscribeToDeviceReadingMessage();
        void StartAllSync();
        bool IsScanning();
    }
}
