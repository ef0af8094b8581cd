/*
 * Async counterpart of ILocksPool: GetLock returns an ILockObjectAsync and uses the same monitor
 * type.
 */
using Acme.Wattle.Infrastructures.Interfaces.Monitors;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface ILocksPoolAsync<in T> : IDisposable
    {
        IInfrastructureMonitorLocksPool InfrastructureMonitor { get; }

        ILockObjectAsync GetLock(T identity);
    }
}
