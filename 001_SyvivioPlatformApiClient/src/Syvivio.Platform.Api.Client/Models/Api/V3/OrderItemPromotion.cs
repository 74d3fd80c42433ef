/*
 * The promotion applied to an order item: Guid id, name, its LiteDiscount and a decimal Total.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class OrderItemPromotion
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public LiteDiscount Discount { get; set; }

        public decimal Total { get; set; }
    }
}
