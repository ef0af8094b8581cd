/*
 * Creates domain objects from a template alone, unlike IDomainObjectActivator, whose callers also
 * pass an identity generator.
 */
namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface IDomainObjectManagedActivator : IDisposable
    {
        IDomainObject Create(IDomainObjectTemplate template);
        ValueTask<IDomainObject> CreateAsync(IDomainObjectTemplate template, CancellationToken cancellationToken = default);
    }
}
