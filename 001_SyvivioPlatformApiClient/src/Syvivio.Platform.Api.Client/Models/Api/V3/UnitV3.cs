/*
 * A billing unit definition: name, mnemonic, a Type serialized by name, an integer BaseQuantity,
 * an optional billing cycle length with its unit kind as a plain string, and active and default
 * flags.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class UnitV3
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Mnemonic { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public UnitType Type { get; set; }

        public int BaseQuantity { get; set; }

        public int? BillingCycleDuration { get; set; }

        public string BillingCycleUnitType { get; set; }

        public bool IsActive { get; set; }

        public bool IsDefault { get; set; }
    }
}
