using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class OrderItemCharacteristics
    {
        public OrderItemCharacteristics()
        {
            Groups = new List<OrderItemCharacteristicGroup>
            {
                new OrderItemCharacteristicGroup
                {
                    Name = string.Empty
                }
            };
        }

        public IList<OrderItemCharacteristicGroup> Groups { get; set; }
    }
}
