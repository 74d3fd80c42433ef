/*
 * Product type with its V3 external system, plus ProductType3, which wraps a V3 string value and
 * is listed in TaxRule.productTypes.
 */
using System;
using Syvivio.Platform.Api.Client.Models.Api.V3;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class ProductType
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public ExternalSystem externalSystem { get; set; }
    }

    public class ProductType3
    {
        public ValuesString productType { get; set; }
    }
}
