using Acme.Wattle.Mappers.Interfaces;
using Microsoft.Extensions.Logging;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Контекст выполнения общей фундаментальной порциии операций
    /// </summary>
    public interface IEntryPointContext
    {
        /// <summary>
        /// Свойство для доступа к единой точке входа
        /// </summary>
        IEntryPoint EntryPoint { get; }
        /// <summary>
        /// Свойство для доступа к фабрике сервисов проверки работы специализированных классов - проверки единиц работы перед фиксацией
        /// </summary>
        IUnitOfWorkCommitVerifyingFactory UnitOfWorkCommitVerifyingFactory { get; }
        /// <summary>
        /// Свойство для доступа к сервису работы со временем
        /// </summary>
        ITimeService TimeService { get; }
        /// <summary>
        /// Свойство для доступа к реализации политики работы с исключениями
        /// </summary>
        IExceptionPolicy ExceptionPolicy { get; }
        /// <summary>
        /// Свойство для доступа к реализации политики работы с бизнес-исключениями
        /// </summary>
        IWorkflowExceptionPolicy WorkflowExceptionPolicy { get; }
        /// <summary>
        /// Свойство для доступа к фабрике логгеров
        /// </summary>
        ILoggerFactory LoggerFactory { get; }
        /// <summary>
        /// Свойство для доства к карте мапперов
        /// </summary>
        IMappers Mappers { get; }
        /// <summary>
        /// Метод для получения отображаемого имени типа объекта предметной области
        /// </summary>
        /// <param name="typeId"></param>
        /// <returns></returns>
        string GetDisplayNameDomainObject(Guid typeId);
    }
}
