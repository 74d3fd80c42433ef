/*
 * Storefront login settings as read; Status is nullable, and the flag is Enabled rather than
 * IsEnabled.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class StorefrontUser
    {
        public bool Enabled { get; set; }
        public StorefrontUserStatus? Status { get; set; }
        public string DateFormat { get; set; }
        public string Language { get; set; }
    }
}
