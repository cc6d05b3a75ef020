/*
 * Hands out a brand-new HttpClient on every call; the requested name is ignored.
 */
using System.Net.Http;

namespace BriviRix.Droid.Helpers
{
    public class AndroidClientFactory : IHttpClientFactory
    {
        public HttpClient CreateClient(string name)
        {
            return new HttpClient();
        }
    }
}
