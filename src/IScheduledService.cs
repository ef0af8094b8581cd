using Acme.Wattle.Infrastructures.Interfaces.Monitors;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Интерфейс сервиса по расписанию
    /// </summary>
    public interface IScheduledService : IDisposable, IDrivenObject
    {
        /// <summary>
        /// Свойство доступа к осведомителю состояния элемента инфраструктуры
        /// </summary>
        new IInfrastructureMonitorScheduledService InfrastructureMonitor { get; }
    }
}
