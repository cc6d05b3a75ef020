/*
 * Contract giving the platform's full path of the database file.
 */
namespace BriviRix.Models
{
    public interface IDBPath
    {
        string GetPlatformDBPath();
    }
}
