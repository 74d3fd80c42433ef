/*
 * Custom field definition: name, data type, whether it is required or read-only, decimal places
 * and API field name, with its group and value lists typed from the V3 models.
 */
using Syvivio.Platform.Api.Client.Models.Api.V3;
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class CustomField
    {
        public int id { get; set; }
        public string name { get; set; }
        public ValuesInt group { get; set; }
        public string kind { get; set; }
        public string dataType { get; set; }
        public bool required { get; set; }
        public int decimals { get; set; }
        public ValuesString values { get; set; }
        public bool readOnly { get; set; }
        public string apiField { get; set; }
        public string formulaValue { get; set; }
        public List<ValuesInt> valuesList { get; set; }
    }
}
