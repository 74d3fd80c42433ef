/*
 * Wraps an object as a UTF-8 application/json body, serialized by Newtonsoft with enums written as
 * their names rather than numbers.
 */
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Syvivio.Platform.Api.Client.Extensions
{
    public static class JsonContent
    {
        public static StringContent From(object value)
        {
            return new StringContent(JsonConvert.SerializeObject(value, new StringEnumConverter()), Encoding.UTF8, "application/json");
        }
    }
}
