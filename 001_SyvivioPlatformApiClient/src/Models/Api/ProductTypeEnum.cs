/*
 * The product kinds Subscription, Asset and Bundle, numbered from zero in the order shown.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public enum ProductTypeEnum
    {
        Subscription,
        Asset,
        Bundle
    }
}
