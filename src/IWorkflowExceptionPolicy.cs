using Acme.Wattle.Common.Exceptions;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Интерфейс политики работы с бизнес-исключениями
    /// </summary>
    public interface IWorkflowExceptionPolicy : IDisposable
    {
        /// <summary>
        /// Метод создания бизнес-исключений с настраиваемым типом
        /// </summary>
        /// <param name="message"></param>
        /// <param name="code"></param>
        /// <param name="severity"></param>
        /// <param name="details"></param>
        /// <param name="data"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        WorkflowException Create(string message, int code, int severity, string? details = null, IDictionary<string, string>? data = null, Exception? exception = null);
        /// <summary>
        /// Метод создания бизнес-исключений с типом, определяемым типом бизнес-исключения
        /// </summary>
        /// <param name="type"></param>
        /// <param name="details"></param>
        /// <param name="message"></param>
        /// <param name="data"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        WorkflowException Create(CommonWorkflowException type, string? details = null, string? message = null, IDictionary<string, string>? data = null, Exception? exception = null);
    }
}
