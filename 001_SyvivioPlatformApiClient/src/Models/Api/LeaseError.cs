/*
 * One error entry from SubscriptionActionResponse, with code, numeric severity and description.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class LeaseError
    {
        public string ErrorCode { get; set; }
        public int Severity { get; set; }
        public string Description { get; set; }
    }
}
