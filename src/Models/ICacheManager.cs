/*
 * Contract with one Clear call, which the tests show removing stored cookies.
 */
namespace BriviRix.Models
{
    public interface ICacheManager
    {
        void Clear();
    }
}
