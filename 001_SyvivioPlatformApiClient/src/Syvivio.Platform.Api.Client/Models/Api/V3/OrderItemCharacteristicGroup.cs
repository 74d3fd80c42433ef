/*
 * A named bucket of order-item characteristics. The constructor starts Characteristics as an empty
 * list, so callers can add to it without a null check.
 */
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class OrderItemCharacteristicGroup
    {
        public OrderItemCharacteristicGroup()
        {
            Characteristics = new List<OrderItemCharacteristic>();
        }

        public string Name { get; set; }

        public IList<OrderItemCharacteristic> Characteristics { get; set; }
    }
}
