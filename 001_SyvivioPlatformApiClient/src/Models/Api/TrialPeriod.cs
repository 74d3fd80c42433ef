/*
 * Trial length as a number plus a period type string.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public class TrialPeriod
    {
        public int period { get; set; }
        public string periodType { get; set; }
    }
}
