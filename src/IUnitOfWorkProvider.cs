namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Интерфейс провайдера единиц работы внутри единой точки входа
    /// </summary>
    public interface IUnitOfWorkProvider : IDisposable
    {
        /// <summary>
        /// Метод создания новой единицы работы
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        IUnitOfWork SetCurrentUnitOfWork(IUnitOfWork instance);

        /// <summary>
        /// Current unit of work; null when none is set.
        /// </summary>
        IUnitOfWork? Instance { get; set; }

        /// <summary>
        /// Метод получения текущей единицы работы внутри контекста выполнения
        /// </summary>
        /// <param name="instance"></param>
        /// <returns></returns>
        bool TryGetCurrentUnitOfWork(out IUnitOfWork instance);
    }
}
