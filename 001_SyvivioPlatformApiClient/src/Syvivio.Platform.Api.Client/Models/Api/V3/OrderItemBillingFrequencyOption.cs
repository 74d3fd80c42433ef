/*
 * The billing frequency chosen for an order item: an option Id plus two short installment values.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class OrderItemBillingFrequencyOption
    {
        public Guid Id { get; set; }

        public short Installments { get; set; }

        public short InstallmentsFrequency { get; set; }
    }
}
