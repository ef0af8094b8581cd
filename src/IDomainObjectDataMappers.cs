using Acme.Wattle.Infrastructures.Interfaces.Monitors;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Интерфейс набор мэперов данных объекта домена
    /// </summary>
    public interface IDomainObjectDataMappers : IDisposable
    {
        /// <summary>
        /// Monitor that reports the state of the mapper set.
        /// </summary>
        IInfrastructureMonitorDomainObjectDataMappers InfrastructureMonitor { get; }
        /// <summary>
        /// Метод попытки получения мэпера данных
        /// </summary>
        /// <param name="typeId">Тип объекта домена</param>
        /// <param name="mapper">Мэпер</param>
        /// <returns></returns>
        bool TryGetMapper(Guid typeId, out IDomainObjectDataMapper mapper);
    }
}
