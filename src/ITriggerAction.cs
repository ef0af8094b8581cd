/*
 * Action that ITrigger.AddAction accepts; Run receives a cancellation token.
 */
namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface ITriggerAction
    {
        void Run(CancellationToken cancellationToken);
    }
}
