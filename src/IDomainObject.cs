using Acme.Wattle.Mappers.Primitives;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Интерфейс объекта домена из слоя справочных данных
    /// </summary>
    public interface IDomainObject
    {
        /// <summary>
        /// Свойство - тип объекта домена
        /// </summary>
        Guid TypeId { get; }
        /// <summary>
        /// Свойство - идентификатор объекта домена
        /// </summary>
        long Identity { get; }
        /// <summary>
        /// Свойство для определения того, является ли объект домена фантомом. Объекты фантомы создаются, когда соединение к БД недоступно, но имеется полный набор актуальных объектов домена на текущий момент времени
        /// </summary>
        bool IsGhost { get; }
        /// <summary>
        /// Метод выдачи сериализованного представления объекта домена
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        IMapperDto GetData(DomainObjectDataTarget target);
    }
}
