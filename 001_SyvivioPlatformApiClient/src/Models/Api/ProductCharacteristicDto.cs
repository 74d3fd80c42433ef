/*
 * One product characteristic with its value, value code, suffix and external mapping.
 */
using System;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class ProductCharacteristicDto
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string ValueCode { get; set; }
        public string ValueSuffix { get; set; }
        /// <summary>
        /// StringEnumConverter writes and reads the enum member name instead of its number; both
        /// enum properties here use it.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public CharacteristicValueType ValueType { get; set; }
        [JsonConverter(typeof(StringEnumConverter))]
        public CharacteristicType Type { get; set; }
        public string ExternalId { get; set; }
        public string ExternalValue { get; set; }
    }
}
