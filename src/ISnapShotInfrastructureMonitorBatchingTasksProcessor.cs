/*
 * Point-in-time statistics of a batching processor: times to fill and to process batches, the
 * distribution of batch counts, and counters for batches, tasks, active work, add attempts and
 * end-of-batch notifications.
 */
using Acme.Wattle.Infrastructures.Interfaces.Monitors;
using Acme.Wattle.Primitives;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface ISnapShotInfrastructureMonitorBatchingTasksProcessor : ISnapShotInfrastructureMonitor
    {
        TimeStatistics BatchFillTime { get; }
        TimeStatistics BatchProcessTime { get; }
        ValueStatistics BatchCount { get; }

        long CountBatches { get; }
        long CountTasks { get; }

        long CountActiveBatches { get; }
        long CountActiveTasks { get; }
        long CountTryAddTasks { get; }
        long CountNotifyEndProcessBatch { get; }
    }
}
