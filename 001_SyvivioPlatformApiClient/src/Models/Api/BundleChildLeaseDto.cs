/*
 * Describes one child subscription inside a bundle, as listed under
 * Subscription.BundleChildLeases, with its add-ons read from the "AddOns" JSON key.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class BundleChildLeaseDto
    {
        public Guid Id { get; set; }
        public string Status { get; set; }
        public DateTimeOffset ActivationDate { get; set; }
        public int Quantity { get; set; }
        public Guid ProductId { get; set; }
        public string Product { get; set; }
        public string ProductCode { get; set; }
        public bool IsUnderPriceProtection { get; set; }
        /// <summary>
        /// Not nullable, so an absent date stays at DateTimeOffset.MinValue; read it together with
        /// IsUnderPriceProtection.
        /// </summary>
        public DateTimeOffset PriceProtectionEndDate { get; set; }
        public int BundleProductId { get; set; }
        public int BundleChildSubscriptionId { get; set; }
        [JsonProperty(PropertyName = "AddOns")]
        public IEnumerable<BundleSubSubscriptionAddOnProjection> BundleChildLeaseAddOns { get; set; }
    }
}
