/*
 * Holds one currency's rate together with the time it was last updated.
 */
using System;
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class ExchangeRate
    {
        public string Currency { get; set; }
        public decimal Rate { get; set; }
        public DateTimeOffset UpdatedAt { get; set; }
    }
}
