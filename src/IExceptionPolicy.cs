using Acme.Wattle.Infrastructures.Interfaces.Monitors;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Интерфейс политики работы с исключениями
    /// </summary>
    public interface IExceptionPolicy : IDisposable
    {
        /// <summary>
        /// Monitor that reports the exception policy's state.
        /// </summary>
        IInfrastructureMonitorExceptionPolicy InfrastructureMonitor { get; }
        /// <summary>
        /// Метод выполнения действий по уведомлению о соответсвующих исключительных ситуациях
        /// </summary>
        /// <param name="notfication"></param>
        void Notfy(ExceptionPolicyNotfication notfication);
        /// <summary>
        /// Метод асинхронного выполнения действий по уведомлению о соответсвующих исключительных ситуациях
        /// </summary>
        /// <param name="notfication"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        ValueTask NotfyAsync(ExceptionPolicyNotfication notfication, CancellationToken cancellationToken = default);
        /// <summary>
        /// Метод выполнения действий по уведомлению о соответсвующих исключительных ситуациях
        /// </summary>
        /// <param name="exception"></param>
        void Notfy(Exception exception);
        /// <summary>
        /// Метод асинхронного выполнения действий по уведомлению о соответсвующих исключительных ситуациях
        /// </summary>
        /// <param name="exception"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        ValueTask NotfyAsync(Exception exception, CancellationToken cancellationToken = default);
        /// <summary>
        /// Метод декорирования существующих исключений
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        Exception Apply(Exception exception);
        /// <summary>
        /// Async form of Apply; returns the decorated exception.
        /// </summary>
        ValueTask<Exception> ApplyAsync(Exception exception, CancellationToken cancellationToken = default);
    }
}
