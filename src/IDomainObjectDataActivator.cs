/*
 * Turns a mapper DTO back into a domain object instance.
 */
using Acme.Wattle.Mappers.Primitives;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface IDomainObjectDataActivator : System.IDisposable
    {
        IDomainObject LoadObject(IMapperDto data);
    }
}
