/*
 * Reads an HTTP body whole as a string and deserializes it into the requested type with
 * Newtonsoft's default settings.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Syvivio.Platform.Api.Client.Extensions
{
    public static class HttpContentExtensions
    {
        public static async Task<T> ReadAsJsonAsync<T>(this HttpContent content)
        {
            var json = await content.ReadAsStringAsync().ConfigureAwait(false);
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
