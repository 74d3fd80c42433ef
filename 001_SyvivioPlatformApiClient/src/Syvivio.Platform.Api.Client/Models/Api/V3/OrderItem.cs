/*
 * A single order line as returned by the API: product, unit and optional subscription and asset
 * references, then its pricing layers, from unit price and cost through user-defined discount,
 * pricelist, volume discounts and promotion, ending in Total and TotalDiscountAmount.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class OrderItem
    {
        public Guid Id { get; set; }

        public int Position { get; set; }

        public OrderItemGroup Group { get; set; }

        public string Name { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public OrderItemType Type { get; set; }

        public OrderItemProduct Product { get; set; }

        public LiteSubscription Subscription { get; set; }

        public LiteAsset Asset { get; set; }

        public LiteUnit Unit { get; set; }

        public OrderItemUnitAmount UnitPrice { get; set; }

        public decimal Quantity { get; set; }

        public OrderItemUserDefinedDiscount UserDefinedDiscount { get; set; }

        public OrderItemPricelist Pricelist { get; set; }

        public IList<OrderItemVolumeDiscount> VolumeDiscount { get; set; }

        public OrderItemPromotion Promotion { get; set; }

        public decimal Total { get; set; }

        public decimal TotalDiscountAmount { get; set; }

        public OrderItemUnitAmount UnitCost { get; set; }

        public bool IsBillOnStart { get; set; }

        /// <summary>
        /// These are plain Guid links to another subscription or order item, unlike the embedded
        /// Lite objects above.
        /// </summary>
        public Guid? RelatedSubscription { get; set; }

        public Guid? RelatedItem { get; set; }

        public OrderItemBillingFrequencyOption BillingFrequencyOption { get; set; }

        /// <summary>
        /// Include writes an explicit JSON null when Characteristics is null, even if the
        /// serializer settings drop nulls.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Include)]
        public OrderItemCharacteristics Characteristics { get; set; }
    }
}
