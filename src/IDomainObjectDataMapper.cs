using Acme.Wattle.Infrastructures.Interfaces.Monitors;
using Acme.Wattle.Mappers.Interfaces;
using Acme.Wattle.Mappers.Primitives;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Интерфейс мэпера данных объекта домена
    /// </summary>
    public interface IDomainObjectDataMapper : IDomainObjectIdentityGenerator, IDisposable
    {
        /// <summary>
        /// Свойство - тип объекта домена
        /// </summary>
        /// <returns></returns>
        Guid TypeId { get; }

        /// <summary>
        /// Monitor that reports this mapper's infrastructure state.
        /// </summary>
        IInfrastructureMonitorDomainObjectDataMapper InfrastructureMonitor { get; }

        /// <summary>
        /// Методы инициализации мэпера данных
        /// </summary>
        /// <param name="mappersSession"></param>
        /// <param name="cancellationToken"></param>
        void Initialize(IMappersSession mappersSession, CancellationToken cancellationToken);
        /// <summary>
        /// Метод создания нового объекта
        /// </summary>
        /// <param name="mappersSession"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        IMapperDto New(IMappersSession mappersSession, IMapperDto data);
        /// <summary>
        /// Async form of New; returns the DTO as stored by the mapper.
        /// </summary>
        ValueTask<IMapperDto> NewAsync(IMappersSession mappersSession, IMapperDto data, CancellationToken cancellationToken = default);
        /// <summary>
        /// Метод обновления существующего объекта
        /// </summary>
        /// <param name="mappersSession"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        IMapperDto Update(IMappersSession mappersSession, IMapperDto data);
        /// <summary>
        /// Async form of Update; returns the stored DTO.
        /// </summary>
        ValueTask<IMapperDto> UpdateAsync(IMappersSession mappersSession, IMapperDto data, CancellationToken cancellationToken = default);
        /// <summary>
        /// Метод удаления существующего объекта
        /// </summary>
        /// <param name="mappersSession"></param>
        /// <param name="data"></param>
        void Delete(IMappersSession mappersSession, IMapperDto data);
        /// <summary>
        /// Async form of Delete.
        /// </summary>
        ValueTask DeleteAsync(IMappersSession mappersSession, IMapperDto data, CancellationToken cancellationToken = default);
        /// <summary>
        /// Метод проверки существования объекта по его идентификатору
        /// </summary>
        /// <param name="mappersSession"></param>
        /// <param name="identity"></param>
        /// <returns></returns>
        bool Exists(IMappersSession mappersSession, long identity);
        /// <summary>
        /// Async form of Exists, checking by identity only.
        /// </summary>
        ValueTask<bool> ExistsAsync(IMappersSession mappersSession, long identity, CancellationToken cancellationToken = default);
        /// <summary>
        /// Метод проверки существования одного определённого снимка данных объекта
        /// </summary>
        /// <param name="mappersSession"></param>
        /// <param name="identity"></param>
        /// <param name="version"></param>
        /// <returns></returns>
        bool ExistsRevision(IMappersSession mappersSession, long identity, long version);
        /// <summary>
        /// Async form of ExistsRevision, checking one identity and version pair.
        /// </summary>
        ValueTask<bool> ExistsRevisionAsync(IMappersSession mappersSession, long identity, long version, CancellationToken cancellationToken = default);
        /// <summary>
        /// Метод поиска объекта по его идентификатору
        /// </summary>
        /// <param name="mappersSession"></param>
        /// <param name="identity"></param>
        /// <returns></returns>
        IMapperDto Find(IMappersSession mappersSession, long identity);
        ValueTask<IMapperDto> FindAsync(IMappersSession mappersSession, long identity, CancellationToken cancellationToken = default);
        /// <summary>
        /// Метод получения страницы набора всех объектов
        /// </summary>
        /// <param name="mappersSession">Сессия</param>
        /// <param name="pageIndex">Индекс страницы</param>
        /// <param name="pageSize">Размер страницы</param>
        /// <param name="selectFilter">Фильтр данных</param>
        /// <returns></returns>
        IList<IMapperDto> GetObjectCollectionPage(IMappersSession mappersSession, int pageIndex, int pageSize, string? selectFilter = null);
        /// <summary>
        /// Метод получения полного набора всех объектов
        /// </summary>
        /// <param name="mappersSession">Сессия</param>
        /// <param name="selectFilter">Фильтр данных</param>
        /// <returns></returns>
        IEnumerable<IMapperDto> GetObjectEnumerator(IMappersSession mappersSession, string? selectFilter = null);
        /// <summary>
        /// Streams all matching DTOs without loading them into a list; a null filter selects all
        /// objects.
        /// </summary>
        IAsyncEnumerable<IMapperDto> GetObjectEnumeratorAsync(IMappersSession mappersSession, string? selectFilter = null, CancellationToken cancellationToken = default);
        /// <summary>
        /// Метод получения страницы набора идентификаторов всех объектов
        /// </summary>
        /// <param name="mappersSession">Сессия</param>
        /// <param name="pageIndex">Индекс страницы</param>
        /// <param name="pageSize">Размер страницы</param>
        /// <param name="selectFilter">Фильтр данных</param>
        /// <returns></returns>
        IList<long> GetObjectIdentitiesCollectionPage(IMappersSession mappersSession, int pageIndex, int pageSize, string? selectFilter = null);
        /// <summary>
        /// Метод поучения количества существующих объектов
        /// </summary>
        /// <param name="mappersSession">Сессия</param>
        /// <param name="selectFilter">Фильтр данных</param>
        /// <returns></returns>
        long GetObjectsCount(IMappersSession mappersSession, string? selectFilter = null);
        /// <summary>
        /// Async count of objects, narrowed by the optional filter.
        /// </summary>
        ValueTask<long> GetObjectsCountAsync(IMappersSession mappersSession, string? selectFilter = null, CancellationToken cancellationToken = default);
    }
}
