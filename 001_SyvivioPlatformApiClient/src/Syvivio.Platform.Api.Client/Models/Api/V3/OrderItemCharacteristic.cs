/*
 * One characteristic on an order item: id, name, and its value with an optional code and suffix.
 * Both enums, ValueType and Type, go over the wire as member names through StringEnumConverter.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class OrderItemCharacteristic
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public string ValueCode { get; set; }

        public string ValueSuffix { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public CharacteristicValueType ValueType { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public CharacteristicType Type { get; set; }
    }
}
