/*
 * Separates Static from Dynamic characteristics; the values are numbered from zero in the order
 * shown.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public enum CharacteristicType
    {
        Static,
        Dynamic
    }
}
