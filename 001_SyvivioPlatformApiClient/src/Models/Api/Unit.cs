/*
 * Unit of measure with default and active flags, integer type codes and a base quantity.
 */
using System;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class Unit
    {
        public Guid id { get; set; }
        public string name { get; set; }
        public bool isDefault { get; set; }
        public bool isActive { get; set; }
        public int unitCategorySystemType { get; set; }
        public int systemType { get; set; }
        public int baseQuantity { get; set; }
    }
}
