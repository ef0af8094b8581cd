/*
 * Lifecycle contract for components that are started and stopped; stopping can be one call or
 * split into BeginStop and WaitStop.
 */
using Acme.Wattle.Infrastructures.Interfaces.Monitors;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface IDrivenObject : IDeferredReadyObject
    {
        IInfrastructureMonitorDrivenObject InfrastructureMonitor { get; }

        void Start();
        void Stop();
        void BeginStop();
        void WaitStop();
    }
}
