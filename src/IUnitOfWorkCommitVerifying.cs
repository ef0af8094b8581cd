/*
 * Check a unit of work runs before commit, given a session id and mapper session. VerifyAsync
 * takes no cancellation token.
 */
using Acme.Wattle.Mappers.Interfaces;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface IUnitOfWorkCommitVerifying
    {
        UnitOfWorkCommitVerifyingResult Verify(Guid sessionId, IMappersSession mappersSession);
        ValueTask<UnitOfWorkCommitVerifyingResult> VerifyAsync(Guid sessionId, IMappersSession mappersSession);
    }
}
