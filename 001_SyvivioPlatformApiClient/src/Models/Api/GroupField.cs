/*
 * One field inside a custom field group, with its API field name and a list of V3 string values.
 */
using Syvivio.Platform.Api.Client.Models.Api.V3;
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class GroupField
    {
        public int id { get; set; }
        public string name { get; set; }
        public string apiField { get; set; }
        public List<ValuesString> values { get; set; }
    }
}
