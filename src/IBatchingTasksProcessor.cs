/*
 * Accepts tasks of one type and returns a wait handle for each call to Process; it can also be
 * started, stopped, disposed and checked for readiness.
 */
namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface IBatchingTasksProcessor<in TBatchingTask> : IDisposable, IDrivenObject, IDeferredReadyObject
    {
        new IInfrastructureMonitorBatchingTasksProcessor InfrastructureMonitor { get; }

        IBatchingTaskProcessWaitHandle Process(TBatchingTask task);
    }
}
