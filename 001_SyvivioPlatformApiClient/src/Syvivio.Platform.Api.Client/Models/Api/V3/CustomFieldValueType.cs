/*
 * Value kinds a custom field can hold, numbered 0 to 6 in order.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public enum CustomFieldValueType
    {
        Text,
        Numeric,
        Date,
        Boolean,
        List,
        Mask,
        Mod11
    }
}
