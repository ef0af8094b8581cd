/*
 * Lock handle whose TryEnter tries once or waits up to a timeout.
 */
namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface ILockObject : IDisposable
    {
        bool TryEnter();
        bool TryEnter(TimeSpan timeout);
    }
}
