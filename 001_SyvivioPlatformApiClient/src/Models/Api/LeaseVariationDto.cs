/*
 * One variation value on a subscription, linked by subscription and variation Guids; it overrides
 * neither Equals nor GetHashCode.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class LeaseVariationDto
    {
        public int Id { get; set; }
        public Guid SubscriptionId { get; set; }
        public Guid VariationId { get; set; }
        public string VariationName { get; set; }
        public string VariationValueIds { get; set; }
        public string Value { get; set; }
        public bool AllowUnlimited { get; set; }
    }
}
