/*
 * Builds a commit verifier for one object identity, choosing the mapper by type parameter or by
 * mapper id, with an optional update key. Create returns the verifier, while TryCreate reports
 * success through a bool and an out parameter.
 */
using Acme.Wattle.Mappers.Interfaces;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface IUnitOfWorkCommitVerifyingFactory
    {
        IUnitOfWorkCommitVerifying Create<TMapper>(long identity)
            where TMapper : IMapper;
        IUnitOfWorkCommitVerifying Create(Guid mapperId, long identity);
        IUnitOfWorkCommitVerifying Create(Guid mapperId, long identity, Guid updateKey);
        bool TryCreate<TMapper>(long identity, out IUnitOfWorkCommitVerifying commitVerifying)
            where TMapper : IMapper;
        bool TryCreate(Guid mapperId, long identity, out IUnitOfWorkCommitVerifying commitVerifying);
        bool TryCreate(Guid mapperId, long identity, Guid updateKey, out IUnitOfWorkCommitVerifying commitVerifying);
    }
}
