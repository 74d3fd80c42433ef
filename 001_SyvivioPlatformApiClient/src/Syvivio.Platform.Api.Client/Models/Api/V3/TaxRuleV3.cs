/*
 * A tax rule with a Rate and the scopes it covers: countries, states, product types and bundles,
 * each as a sequence of reference objects. Rate is a double, unlike the decimal money fields
 * elsewhere, so it is subject to binary floating-point rounding.
 */
using System;
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class TaxRuleV3
    {
        public int Id { get; set; }

        public double Rate { get; set; }

        public IEnumerable<LiteCountry> Countries { get; set; }

        public IEnumerable<LiteState> States { get; set; }

        public IEnumerable<LiteProductType> ProductTypes { get; set; }

        public IEnumerable<LiteBundle> Bundles { get; set; }
    }

    /// <summary>
    /// Id is nullable here and in LiteState, so entries sent without an id deserialize with Id
    /// null.
    /// </summary>
    public class LiteCountry
    {
        public int? Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }
    }

    public class LiteState
    {
        public int? Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }
    }

    public class LiteBundle
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }
    }
}
