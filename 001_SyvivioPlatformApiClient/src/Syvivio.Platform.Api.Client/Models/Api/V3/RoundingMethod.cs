/*
 * How amounts are rounded, from None (0) to RoundDown (3).
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public enum RoundingMethod
    {
        None,
        Round,
        RoundUp,
        RoundDown
    }
}
