/*
 * Holds an order status, which StringEnumConverter serializes as the enum member name rather than
 * a number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class OrderExecutionStatus
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public OrderStatusType Status { get; set; }
    }
}
