/*
 * Synchronization states, from not synchronized through pending to synchronized or failed.
 */
namespace Syvivio.Platform.Api.Client.Models.Api
{
    public enum SynchronizationStatus
    {
        NotSynchronized,
        Pending,
        Synchronized,
        Failed
    }
}
