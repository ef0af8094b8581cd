/*
 * Hooks for a behaviour added through IUnitOfWork.AddBehaviour: Commit receives the unit of work,
 * Save receives a mapper session, and Commited and Close receive a UnitOfWorkStages value. Each
 * hook also has a ValueTask form.
 */
using Acme.Wattle.Mappers.Interfaces;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface IDomainBehaviour
    {
        void Commit(IUnitOfWork unitOfWork);
        void Save(IMappersSession mappersSession);
        void Commited(UnitOfWorkStages value);
        void Close(UnitOfWorkStages value);
        ValueTask CommitAsync(IUnitOfWork unitOfWork, CancellationToken cancellationToken = default);
        ValueTask SaveAsync(IMappersSession mappersSession, CancellationToken cancellationToken = default);
        ValueTask CommitedAsync(UnitOfWorkStages value);
        ValueTask CloseAsync(UnitOfWorkStages value);
    }
}
