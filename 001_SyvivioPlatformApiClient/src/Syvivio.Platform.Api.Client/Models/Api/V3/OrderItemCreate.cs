/*
 * The input for adding an order item. Nearly every field is nullable, so a caller can leave unit,
 * quantity, pricelist, price, discount or billing option unset. Unlike OrderItem, the related
 * subscription and item are referenced purely by Guid, and characteristics are sent as
 * CharacteristicValueSave pairs.
 */
using System;
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class OrderItemCreate
    {
        public string Name { get; set; }

        public Guid? ProductId { get; set; }

        public Guid? UnitId { get; set; }

        public decimal? Quantity { get; set; }

        public Guid? RelatedSubscriptionId { get; set; }

        public Guid? RelatedItemId { get; set; }

        public OrderItemPricelistSave Pricelist { get; set; }

        public bool? ApplyPromotion { get; set; }

        public decimal? UserDefinedUnitPrice { get; set; }

        public Guid? BillingFrequencyOptionId { get; set; }

        public LiteDiscount UserDefinedDiscount { get; set; }

        public IEnumerable<CharacteristicValueSave> Characteristics { get; set; }
    }
}
