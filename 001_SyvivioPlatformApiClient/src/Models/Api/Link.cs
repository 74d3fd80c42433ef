/*
 * A link given as URI, HTTP method and a map of headers.
 */
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class Link
    {
        public string uri { get; set; }
        public string method { get; set; }
        public Dictionary<string, string> headers { get; set; }
    }
}
