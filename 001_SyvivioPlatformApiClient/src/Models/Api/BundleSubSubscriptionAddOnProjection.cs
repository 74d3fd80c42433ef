/*
 * Describes one addon under a bundle subscription: its id, status text, activation time with
 * offset and quantity, plus a product id and the Product and ProductCode strings.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class BundleSubSubscriptionAddOnProjection
    {
        public Guid Id { get; set; }
        public string Status { get; set; }
        public DateTimeOffset ActivationDate { get; set; }
        public int Quantity { get; set; }
        public Guid ProductId { get; set; }
        public string Product { get; set; }
        public string ProductCode { get; set; }
    }
}
