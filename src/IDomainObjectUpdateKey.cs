namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Интерфейс ключа обновления объекта
    /// </summary>
    public interface IDomainObjectUpdateKey
    {
        (List<Guid> Code, DateTimeOffset Timestamp)? UpdateKey { get; }
    }
}
