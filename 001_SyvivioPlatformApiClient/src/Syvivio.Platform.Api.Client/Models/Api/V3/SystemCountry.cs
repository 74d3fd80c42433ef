/*
 * A country with id, name, code and a sequence of states, which stays null unless it is set.
 */
using System.Collections.Generic;

namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
	public class SystemCountry
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public string Code { get; set; }

		public IEnumerable<SystemCountryState> States { get; set; }
    }
}
