/*
 * Price record with an optional active flag and a DateTime validity range, both ends nullable, in
 * a given Currency.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class Price
    {
        public int id { get; set; }
        public string name { get; set; }
        public bool? active { get; set; }
        public DateTime? fromDate { get; set; }
        public DateTime? toDate { get; set; }
        public Currency currency { get; set; }
    }
}
