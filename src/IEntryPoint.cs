using Acme.Wattle.Infrastructures.Interfaces.Monitors;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Интерфейс единой точки входа
    /// </summary>
    public interface IEntryPoint : IDisposable, IDrivenObject, IDeferredReadyObject
    {
        /// <summary>
        /// Monitor that reports the entry point's state.
        /// </summary>
        IInfrastructureMonitorEntryPoint InfrastructureMonitor { get; }

        /// <summary>
        /// Holds the current unit of work for this entry point.
        /// </summary>
        IUnitOfWorkProvider UnitOfWorkProvider { get; }
        /// <summary>
        /// Метод создания новой единицы работы.
        /// </summary>
        /// <param name="context">Контекст необходим кэрриру отправку сообщений</param>
        /// <returns></returns>
        IUnitOfWork CreateUnitOfWork(object? context = null);
        /// <summary>
        /// Async creation of a unit of work; the context is optional.
        /// </summary>
        ValueTask<IUnitOfWork> CreateUnitOfWorkAsync(object? context = null, CancellationToken cancellationToken = default);
    }
}
