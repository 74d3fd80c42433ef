/*
 * Unit kind: Standard (0) or Recurring (1).
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public enum UnitType
    {
        Standard,
        Recurring
    }
}
