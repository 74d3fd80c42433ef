using Newtonsoft.Json.Converters;

namespace Syvivio.Platform.Api.Client.Converters
{
    /// <summary>
    /// Reads and writes dates in the given format
    /// </summary>
    public class CustomDateTimeJsonConverter : IsoDateTimeConverter
    {
        public CustomDateTimeJsonConverter(string format)
        {
            DateTimeFormat = format;
        }
    }
}
