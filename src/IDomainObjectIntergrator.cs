/*
 * Runs its work against a container of type TContainer.
 */
namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface IDomainObjectIntergrator<in TContainer> : IDisposable
    {
        void Run(TContainer container);
    }
}
