/*
 * Creates a domain object from a template and an identity generator that the caller supplies;
 * CreateAsync is the awaitable form with cancellation.
 */
namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface IDomainObjectActivator : IDisposable
    {
        IDomainObject Create(IDomainObjectIdentityGenerator identityGenerator, IDomainObjectTemplate template);
        ValueTask<IDomainObject> CreateAsync(IDomainObjectIdentityGenerator identityGenerator, IDomainObjectTemplate template, CancellationToken cancellationToken = default);
    }
}
