/*
 * A product-level billing frequency option: id, unit, short installment count and frequency, and a
 * creation timestamp with offset.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class ProductBillingFrequencyOption
    {
        public Guid Id { get; set; }

        public LiteUnit Unit { get; set; }

        public short Installments { get; set; }

        public short InstallmentsFrequency { get; set; }

        public DateTimeOffset CreatedAt { get; set; }
    }
}
