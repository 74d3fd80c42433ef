/*
 * Payment method with list position, active and default flags, days to pay and a V3 gateway
 * reference.
 */
using Syvivio.Platform.Api.Client.Models.Api.V3;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class PaymentMethod
    {
        public string id { get; set; }
        public string name { get; set; }
        public int position { get; set; }
        public string type { get; set; }
        public bool active { get; set; }
        /// <summary>
        /// The @ lets the keyword serve as a member name; the member itself is named default.
        /// </summary>
        public bool @default { get; set; }
        public string erpName { get; set; }
        public int payDays { get; set; }
        public bool storefrontUse { get; set; }
        public ValuesInt gateway { get; set; }
    }
}
