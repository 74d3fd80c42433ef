/*
 * The group an OrderItem belongs to: id, name and an integer Position.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class OrderItemGroup
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public int Position { get; set; }
    }
}
