/*
 * The request body for adding a product addon to a subscription, with a quantity, an optional
 * activation date and comments; property names are lowercase as written.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class AddAddonToSubscriptionRequest
    {
        public Guid subscriptionId { get; set; }
        public Guid productId { get; set; }
        public int quantity { get; set; }
        public DateTimeOffset? activationDate { get; set; }
        public string comments { get; set; }
    }
}
