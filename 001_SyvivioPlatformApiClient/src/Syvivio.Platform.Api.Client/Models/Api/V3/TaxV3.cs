/*
 * Holds an integer Id and a Name, with no logic.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public class TaxV3
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
