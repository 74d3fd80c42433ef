/*
 * The storefront user states: active, inactive, or waiting for activation.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public enum StorefrontUserStatus
    {
        Active,
        Inactive,
        PendingActivation
    }
}
