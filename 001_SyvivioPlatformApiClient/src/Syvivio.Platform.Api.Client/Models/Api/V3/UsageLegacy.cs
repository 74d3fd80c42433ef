/*
 * Usage of one meter between a start and an end offset time, with text meter fields and a decimal
 * quantity but no total.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class UsageLegacy
    {
        public string MeterId { get; set; }

        public string MeterName { get; set; }

        public string MeterCategory { get; set; }

        public string Unit { get; set; }

        public decimal Quantity { get; set; }

        public DateTimeOffset StartDate { get; set; }

        public DateTimeOffset EndDate { get; set; }
    }
}
