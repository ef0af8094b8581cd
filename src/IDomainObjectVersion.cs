/*
 * Exposes a single long Version value for implementing types.
 */
namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface IDomainObjectVersion
    {
        long Version { get; }
    }
}
