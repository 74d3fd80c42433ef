/*
 * Whether a discount is a percentage (0) or an amount (1).
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public enum DiscountType
    {
        Percentage,
        Amount
    }
}
