/*
 * A payment method with type, pay days, active, default and storefront flags, and its
 * PaymentGateway. Type carries no StringEnumConverter attribute, so its wire form follows the
 * serializer settings.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class PaymentMethodV3
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public PaymentMethodType Type { get; set; }

        public int PayDays { get; set; }

        public bool IsActive { get; set; }

        public bool IsDefault { get; set; }

        public bool IsStorefrontUse { get; set; }

        public PaymentGateway Gateway { get; set; }
    }
}
