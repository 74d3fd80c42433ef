/*
 * Synchronization states of an asset, numbered 0 to 3 in order.
 */
namespace Syvivio.Platform.Api.Client.Models.Api.V3
{
    public enum AssetSynchronizationStatus
    {
        NotSynchronized,
        Pending,
        Synchronized,
        Failed
    }
}
