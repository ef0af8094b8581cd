/*
 * Lock handle: Lock and LockAsync take a cancellation token, and the TryEnter forms report whether
 * entry succeeded, with or without a token, sync or async.
 */
namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface ILockObjectAsync : IDisposable
    {
        void Lock(CancellationToken cancellationToken);
        ValueTask LockAsync(CancellationToken cancellationToken);
        bool TryEnter();
        bool TryEnter(CancellationToken cancellationToken);
        ValueTask<bool> TryEnterAsync();
        ValueTask<bool> TryEnterAsync(CancellationToken cancellationToken);
    }
}
