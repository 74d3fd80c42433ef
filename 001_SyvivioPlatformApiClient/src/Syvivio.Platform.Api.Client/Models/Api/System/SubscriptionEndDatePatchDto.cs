/*
 * Holds one DateTime end date, sent as a patch payload.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api.System
{
    public class SubscriptionEndDatePatchDto
    {
        public DateTime EndDate { get; set; }
    }
}
