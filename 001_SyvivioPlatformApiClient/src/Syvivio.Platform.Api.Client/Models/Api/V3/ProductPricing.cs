/*
 * The pricing setup of a product: currencies, an optional usage charge rule serialized by name,
 * billing settings (BillingDate is a plain string), volume discount, basic and enabled units, and
 * per-currency prices. Each ProductPrice groups ProductPriceUnit entries under one currency
 * string. The constructors start EnabledUnits and Units as empty lists. AvailableCurrencies and
 * Prices get no default, so they stay null until they are set or deserialized.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class ProductPricing
    {
        public ProductPricing()
        {
            EnabledUnits = new List<LiteUnit>();
        }

        public IList<string> AvailableCurrencies { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public ChargeRule? UsageChargeRule { get; set; }

        public string BillingDate { get; set; }

        public int Decimals { get; set; }

        public int Term { get; set; }

        public bool UpfrontBilling { get; set; }

        public bool FreePeriod { get; set; }

        public LiteVolumeDiscount VolumeDiscount { get; set; }

        public bool HasExternalPricing { get; set; }

        public LiteUnit BasicUnit { get; set; }

        public IList<LiteUnit> EnabledUnits { get; set; }

        public IEnumerable<ProductPrice> Prices { get; set; }
    }

    public class LiteUnit
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }

    public class ProductPrice
    {
        public ProductPrice()
        {
            Units = new List<ProductPriceUnit>();
        }

        public string Currency { get; set; }

        public IList<ProductPriceUnit> Units { get; set; }
    }
}
