/*
 * Holds order-item characteristic groups; a new instance starts with one group whose Name is an
 * empty string.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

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

        /// <summary>
        /// Replace makes Json.NET build a fresh list from incoming JSON instead of appending to the
        /// constructor's default group, so the deserialized object holds only the groups that were
        /// sent.
        /// </summary>
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public IList<OrderItemCharacteristicGroup> Groups { get; set; }
    }
}
