/*
 * Contract giving the app's version text and its integer build number.
 */
namespace BriviRix.Models
{
    public interface IAppVersion
    {
        string GetVersion();
        int GetBuild();
    }
}
