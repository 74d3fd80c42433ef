/*
 * Models custom fields in two shapes. Values grouped for a record pair a group with its fields,
 * and each field holds id/value string pairs. Field definitions derive from the abstract
 * CustomFieldTemplate, which carries the type, flags and a CustomFieldValueDetails; its numeric,
 * list, mask and mod-11 parts hold the settings for each value type. Properties marked with
 * StringEnumConverter are written and read as enum names rather than numbers.
 */
using System;
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class CustomFieldsByGrouping
    {
        public CustomFieldGroup Group { get; set; }

        public List<CustomField> GroupFields { get; set; }
    }

    public class CustomFieldGroup
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }

    public class CustomField
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string ApiField { get; set; }

        /// <summary>
        /// Each value pairs a string id with its text, unlike CustomFieldListValue, whose id is an
        /// int.
        /// </summary>
        public List<CustomFieldValue> Values { get; set; }
    }

    public class CustomFieldValue
    {
        public string Id { get; set; }

        public string Value { get; set; }
    }

    public class CustomFieldListValue
    {
        public int Id { get; set; }

        public string Value { get; set; }

        public int PositionInList { get; set; }

        public bool IsDefault { get; set; }
    }

    public class CustomFieldMask
    {
        public string Prefix { get; set; }

        public int NumberOfDigits { get; set; }

        public string Suffix { get; set; }

        public int LastCode { get; set; }
    }

    public class CustomFieldMod11
    {
        public int NumberOfDigits { get; set; }

        public int ConstantMask { get; set; }

        public int? FirstDigit { get; set; }
    }

    public class CustomFieldNumeric
    {
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public RoundingMethod RoundingMethod { get; set; }

        public int? Number { get; set; }

        public int? NumberOfDecimals { get; set; }
    }

    /// <summary>
    /// Abstract, so Newtonsoft cannot create it directly, and a concrete derived type must be the
    /// deserialization target.
    /// </summary>
    public abstract class CustomFieldTemplate
    {
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Uses CustomFieldGroupDto, not the CustomFieldGroup declared in this file.
        /// </summary>
        public CustomFieldGroupDto Group { get; set; }

        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CustomFieldType Type { get; set; }

        public bool IsCompulsory { get; set; }

        public bool IsReadOnly { get; set; }

        public CustomFieldValueDetails ValueDetails { get; set; }

        public bool IsUnique { get; set; }
    }

    public class CustomFieldValueDetails
    {
        public string Suffix { get; set; }

        /// <summary>
        /// Nullable, so details without a value type hold null here instead of a default enum
        /// member.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CustomFieldValueType? Type { get; set; }

        public string DefaultValue { get; set; }

        public CustomFieldNumeric NumericValue { get; set; }

        public IEnumerable<CustomFieldListValue> ListValues { get; set; }

        public CustomFieldMask MaskValue { get; set; }

        public CustomFieldMod11 Mod11Value { get; set; }
    }
}
