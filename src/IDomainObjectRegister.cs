using Acme.Wattle.Infrastructures.Interfaces.Monitors;
using Acme.Wattle.Mappers.Primitives;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Registry of domain objects of one type, started and stopped as a driven object.
    /// </summary>
    public interface IDomainObjectRegister : IDisposable, IDrivenObject, IDeferredReadyObject
    {
        /// <summary>
        /// Source of the current unit of work used by this register.
        /// </summary>
        IUnitOfWorkProvider UnitOfWorkProvider { get; }

        /// <summary>
        /// Type of the domain objects this register holds.
        /// </summary>
        Guid TypeId { get; }

        /// <summary>
        /// Monitor that reports this register's state.
        /// </summary>
        IInfrastructureMonitorDomainObjectRegister InfrastructureMonitor { get; }

        /// <summary>
        /// Метод проверки наличия объекта по идентификатору
        /// </summary>
        /// <param name="identity">Идентификатор объекта</param>
        /// <returns></returns>
        bool Exists(long identity);
        /// <summary>
        /// Метод проверки наличия объекта по идентификатору
        /// </summary>
        /// <param name="identity">Идентификатор объекта</param>
        /// <returns></returns>
        bool Contains(long identity);
        /// <summary>
        /// Async form of the identity existence check.
        /// </summary>
        ValueTask<bool> ExistsAsync(long identity, CancellationToken cancellationToken = default);
        /// <summary>
        /// Returns the domain object with the given identity.
        /// </summary>
        IDomainObject Find(long identity);
        /// <summary>
        /// Async form of Find by identity.
        /// </summary>
        ValueTask<IDomainObject> FindAsync(long identity, CancellationToken cancellationToken = default);
        /// <summary>
        /// Метод получения страницы множества объектов
        /// </summary>
        /// <param name="pageIndex">Начальный индекс страницы</param>
        /// <param name="pageSize">Размер страницы</param>
        /// <param name="selectFilter">Фильтр данных</param>
        /// <returns></returns>
        IList<IDomainObject> GetObjectCollectionPage(int pageIndex, int pageSize, string? selectFilter = null);
        /// <summary>
        /// Метод получения перечислителя множества объектов
        /// </summary>
        /// <param name="selectFilter">Фильтр данных</param>
        /// <returns></returns>
        IEnumerable<IDomainObject> GetObjectEnumerator(string? selectFilter = null);
        /// <summary>
        /// Streams matching objects asynchronously; a null filter selects all objects.
        /// </summary>
        IAsyncEnumerable<IDomainObject> GetObjectEnumeratorAsync(string? selectFilter = null, CancellationToken cancellationToken = default);
        /// <summary>
        /// Метод получения количества объектов в регистре
        /// </summary>
        /// <param name="selectFilter">Фильтр данных</param>
        /// <returns></returns>
        long GetObjectsCount(string? selectFilter = null);
        /// <summary>
        /// Async object count, narrowed by the optional filter.
        /// </summary>
        ValueTask<long> GetObjectsCountAsync(string? selectFilter = null, CancellationToken cancellationToken = default);
        /// <summary>
        /// Метод создания нового объекта
        /// </summary>
        /// <param name="template">Шаблон</param>
        /// <returns></returns>
        IDomainObject New(IDomainObjectTemplate template);
        /// <summary>
        /// Async creation of a new object from a template.
        /// </summary>
        ValueTask<IDomainObject> NewAsync(IDomainObjectTemplate template, CancellationToken cancellationToken = default);
        /// <summary>
        /// Метод регистрации множества ранее созданных объектов
        /// </summary>
        /// <param name="dataList"></param>
        /// <returns></returns>
        IList<KeyValuePair<long, object?>> RegisterNew(IList<IMapperDto> dataList);
        /// <summary>
        /// Completes a registration using the identity and state pairs that RegisterNew returned.
        /// </summary>
        void CommitNew(IList<KeyValuePair<long, object?>> dataList);
        /// <summary>
        /// Метод обновления данных множества объектов
        /// </summary>
        /// <param name="dataList"></param>
        /// <returns></returns>
        IList<KeyValuePair<long, object?>> RegisterUpdate(IList<IMapperDto> dataList);
        /// <summary>
        /// Метод удаления из регистра объектов множества объектов
        /// </summary>
        /// <param name="ids"></param>
        void RegisterDelete(IList<long> ids);
        /// <summary>
        /// Метод восстановления множества объектов в реестре
        /// </summary>
        /// <param name="unitOfWorkStages"></param>
        /// <param name="dataList"></param>
        /// <param name="repairStrategy"></param>
        void Repair(UnitOfWorkStages unitOfWorkStages, IList<KeyValuePair<long, object?>> dataList, RepairStrategy repairStrategy);
        /// <summary>
        /// Метод восстановления объекта в реестре
        /// </summary>
        /// <param name="unitOfWorkStages"></param>
        /// <param name="ids"></param>
        /// <param name="repairStrategy"></param>
        void Repair(UnitOfWorkStages unitOfWorkStages, IList<long> ids, RepairStrategy repairStrategy);
        /// <summary>
        /// Метод восстановления объекта в реестре
        /// </summary>
        /// <param name="id"></param>
        /// <param name="repairStrategy"></param>
        void Repair(long id, RepairStrategy repairStrategy);

        /// <summary>
        /// Finds through a custom DTO query; the optional selector picks one object from the
        /// candidates.
        /// </summary>
        IDomainObject Find(Func<IMapperDto?> dtoSelector, Func<IEnumerable<IDomainObject>, IDomainObject?>? domainObjectSelector = null);
        /// <summary>
        /// Async form; both selectors receive the cancellation token.
        /// </summary>
        ValueTask<IDomainObject> FindAsync(Func<CancellationToken, ValueTask<IMapperDto?>> dtoSelector, Func<IEnumerable<IDomainObject>, CancellationToken, ValueTask<IDomainObject?>>? domainObjectSelector = null, CancellationToken cancellationToken = default);
        /// <summary>
        /// Enumerates objects from a custom DTO query; the optional selector filters or reorders
        /// the result.
        /// </summary>
        IEnumerable<IDomainObject> GetObjectEnumerator(Func<IEnumerable<IMapperDto>?> dtoCollectionSelector, Func<IEnumerable<IDomainObject>, IEnumerable<IDomainObject>>? domainObjectsSelector = null);
        /// <summary>
        /// Async form of the custom query enumeration.
        /// </summary>
        IAsyncEnumerable<IDomainObject> GetObjectEnumeratorAsync(Func<CancellationToken, IAsyncEnumerable<IMapperDto>?> dtoCollectionSelector, Func<IEnumerable<IDomainObject>, CancellationToken, IAsyncEnumerable<IDomainObject>>? domainObjectsSelector = null, CancellationToken cancellationToken = default);
    }
}
