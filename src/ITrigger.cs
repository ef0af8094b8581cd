using Acme.Wattle.Infrastructures.Interfaces.Monitors;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Lifecycle-managed trigger that runs the actions added to it.
    /// </summary>
    public interface ITrigger : IDisposable, IDrivenObject
    {
        /// <summary>
        /// Метод добавления акции в триггер
        /// </summary>
        /// <param name="action"></param>
        void AddAction(ITriggerAction action);
    }
}
