/*
 * Locks a domain object in a unit of work, given either a type id with an identity or the object
 * itself; the async forms require a token.
 */
namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface IUnitOfWorkLocks
    {
        void Lock(Guid domainObjectType, long identity);
        ValueTask LockAsync(Guid domainObjectType, long identity, CancellationToken cancellationToken);
        void Lock(IDomainObject domainObject);
        ValueTask LockAsync(IDomainObject domainObject, CancellationToken cancellationToken);
    }
}
