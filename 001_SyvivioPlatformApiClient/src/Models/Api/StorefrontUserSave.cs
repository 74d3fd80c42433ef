/*
 * Same four members as StorefrontUserCreate, in a separate type.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class StorefrontUserSave
    {
        public bool IsEnabled { get; set; }
        public string DateFormat { get; set; }
        public string Language { get; set; }
        public bool RandomActivation { get; set; }
    }
}
