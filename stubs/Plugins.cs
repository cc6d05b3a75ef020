// Stand-in for the CurrentActivity and LocalNotifications plug-ins (not served): only their namespaces,
// which the app imports and uses nothing of.
namespace Plugin.CurrentActivity { }

namespace Plugin.LocalNotifications { }
