/*
 * How a price is set: fixed, markup or discount, numbered 0 to 2.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public enum PriceType
    {
        Fixed,
        Markup,
        Discount
    }
}
