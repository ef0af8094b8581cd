/*
 * Supplies next identity values through the caller's mapper session, synchronously or
 * asynchronously. Initialize also takes a session and a cancellation token.
 */
using Acme.Wattle.Infrastructures.Interfaces.Monitors;
using Acme.Wattle.Mappers.Interfaces;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface IIdentityCache : IDisposable
    {
        IInfrastructureMonitorIdentityCache InfrastructureMonitor { get; }
        void Initialize(IMappersSession session, CancellationToken cancellationToken);
        long GetNextIdentity(IMappersSession session);
        ValueTask<long> GetNextIdentityAsync(IMappersSession session, CancellationToken cancellationToken = default);
    }
}
