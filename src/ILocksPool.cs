/*
 * Returns a lock object for an identity of type T and exposes a pool monitor.
 */
using Acme.Wattle.Infrastructures.Interfaces.Monitors;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface ILocksPool<in T> : IDisposable
    {
        IInfrastructureMonitorLocksPool InfrastructureMonitor { get; }

        ILockObject GetLock(T identity);
    }
}
