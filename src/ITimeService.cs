namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Интерфейс сервиса времени
    /// </summary>
    public interface ITimeService : IDisposable
    {
        /// <summary>
        /// Свойство доступа к настоящему моменту времени
        /// </summary>
        DateTimeOffset Now { get; }
        /// <summary>
        /// Свойство доступа к настоящему моменту времени как DateTime
        /// </summary>
        DateTime NowDateTime { get; }
    }
}
