/*
 * Contract with one query: whether the application is in the background.
 */
namespace BriviRix.Models
{
    public interface IAppStateManager
    {
        bool IsApplicationInBackground();
    }
}
