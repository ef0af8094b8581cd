/*
 * Lets a caller wait on a task handed to a batching processor, by blocking or awaiting, with
 * optional cancellation.
 */
namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface IBatchingTaskProcessWaitHandle
    {
        void Wait(CancellationToken cancellationToken = default);
        ValueTask WaitAsync(CancellationToken cancellationToken = default);
    }
}
