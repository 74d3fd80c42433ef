/*
 * Same three members and numbers as PriceType: Fixed, Markup, Discount.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public enum PricingMethod
    {
        Fixed,
        Markup,
        Discount
    }
}
