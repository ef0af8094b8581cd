using Acme.Wattle.Mappers.Interfaces;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Интерфейс единицы работы
    /// </summary>
    public interface IUnitOfWork : IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Locks taken on objects within this unit of work.
        /// </summary>
        IUnitOfWorkLocks Locks { get; }
        /// <summary>
        /// Индикатор того, что объект был удалён
        /// </summary>
        bool IsDisposed { get; }
        /// <summary>
        /// Mappers session through which this unit of work saves.
        /// </summary>
        IMappersSession MappersSession { get; }
        /// <summary>
        /// Свойство для определения текущего состояния единицы работы
        /// </summary>
        UnitOfWorkState State { get; }
        /// <summary>
        /// Свойство для доступа к тэгам единицы работы
        /// </summary>
        IDictionary<Guid, object> Tags { get; }
        /// <summary>
        /// Индикатор наличия тэгов
        /// </summary>
        bool HasTags { get; }
        /// <summary>
        /// Свойство для доступа к единой точки входа, с которой связана единица работы
        /// </summary>
        IEntryPoint EntryPoint { get; }
        /// <summary>
        /// Свойство для доступа к фабрике регистров, связанных с единицей работы
        /// </summary>
        IDomainObjectRegisters Registers { get; }
        /// <summary>
        /// Свойство для доступа к специализированному классу - проверке единицы работы перед фиксацией
        /// </summary>
        IUnitOfWorkCommitVerifying? CommitVerifying { get; set; }
        /// <summary>
        /// Индикатор наличия в единице работы специализированного класса - проверки единицы работы перед фиксацией
        /// </summary>
        bool IsDefinedCommitVerifying { get; }
        /// <summary>
        /// Метод для создания экземпляра класса - поддержки единицы работы - интерфейса поведения с поддержкой подтверждения
        /// </summary>
        /// <returns></returns>
        IDomainBehaviourWithConfirmation CreateDomainBehaviourWithConfirmation(Func<IUnitOfWorkCommitVerifying> unitOfWorkCommitVerifying);
        /// <summary>
        /// Метод для добавления акции в единицу работы
        /// </summary>
        /// <param name="domainBehaviour"></param>
        void AddBehaviour(IDomainBehaviour domainBehaviour);
        /// <summary>
        /// Метод для добавления новго объекта домена в единицу работы
        /// </summary>
        /// <param name="domainObject"></param>
        void AddNew(IDomainObject domainObject);
        /// <summary>
        /// Async form of AddNew.
        /// </summary>
        ValueTask AddNewAsync(IDomainObject domainObject, CancellationToken cancellationToken = default);
        /// <summary>
        /// Метод для добавления обновление существующего объекта домена в единицу работы
        /// </summary>
        /// <param name="domainObject"></param>
        bool AddUpdate(IDomainObject domainObject);
        /// <summary>
        /// Метод для добавления удаления существующего объекта домена в единицу работы
        /// </summary>
        /// <param name="domainObject"></param>
        bool AddDelete(IDomainObject domainObject);
        /// <summary>
        /// Reports whether this unit of work holds changes for the object.
        /// </summary>
        bool HasChanges(IDomainObject domainObject);
        /// <summary>
        /// Метод для добавления версионирования существующего объекта домена в единицу работы
        /// </summary>
        /// <param name="domainObject"></param>
        void AddVersion(IDomainObject domainObject);
        /// <summary>
        /// Метод зафиксирования единицы работы
        /// </summary>
        bool Commit();
        /// <summary>
        /// Async form of Commit; returns the same commit result.
        /// </summary>
        ValueTask<bool> CommitAsync(CancellationToken cancellationToken = default);
        /// <summary>
        /// Метод отката единицы работы
        /// </summary>
        void Rollback();
        /// <summary>
        /// Метод отправления единицы работы в состояние подозрительной
        /// </summary>
        void Suspect();
    }
}
