/*
 * The case tally for an account overview: total count and open count.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3.Overview
{
    public class AccountCases
    {
        public int Count { get; set; }

        public int Open { get; set; }
    }
}
