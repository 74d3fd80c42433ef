/*
 * An add-on on a subscription: a status serialized by name through StringEnumConverter, its order,
 * activation date, product, decimal quantity and creation time.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class SubscriptionAddon
    {
        public Guid Id { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public SubscriptionAddonStatus Status { get; set; }

        public LiteOrder Order { get; set; }

        public DateTimeOffset ActivationDate { get; set; }

        public LiteProduct Product { get; set; }

        public decimal Quantity { get; set; }

        public DateTimeOffset CreatedAt { get; set; }
    }
}
