/*
 * The kinds of value a characteristic may hold: text, number, boolean or list.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public enum CharacteristicValueType
    {
        Text,
        Number,
        Boolean,
        List
    }
}
