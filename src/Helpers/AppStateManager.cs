/*
 * Reports whether the app is in the background by asking Android for this process's importance;
 * any level other than Foreground, such as Visible or Service, counts as background.
 */
using Android.App;
using BriviRix.Models;

namespace BriviRix.Droid.Helpers
{

    public class AppStateManager : IAppStateManager
    {
        public bool IsApplicationInBackground()
        {
            ActivityManager.RunningAppProcessInfo runningState = new ActivityManager.RunningAppProcessInfo();

            ActivityManager.GetMyMemoryState(runningState);

            return !(runningState.Importance == Importance.Foreground);
        }
    }
}
