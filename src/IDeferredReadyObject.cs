namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Интерфейс, позволяющий узнать о полной готовности объекта
    /// </summary>
    public interface IDeferredReadyObject
    {
        /// <summary>
        /// Свойство готовности объекта
        /// </summary>
        bool IsReady { get; }
        /// <summary>
        /// Метод, позволяющий узнать о готовности объекта, включая цепочку объектов, которые порождены этим объектом
        /// </summary>
        bool GlobalIsReady { get; }
    }
}
