/*
 * Monitor for a batching tasks processor; it adds a queue monitor and GetSnapShot, which returns
 * batch statistics.
 */
using Acme.Wattle.Infrastructures.Interfaces.Monitors;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface IInfrastructureMonitorBatchingTasksProcessor : IInfrastructureMonitor
    {
        IInfrastructureMonitorQueueProcessor Queue { get; }
        ISnapShotInfrastructureMonitorBatchingTasksProcessor GetSnapShot();
    }
}
