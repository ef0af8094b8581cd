namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Интерфейс контекст выполнения общей фундаментальной порциии операций
    /// </summary>
    /// <typeparam name="TEntryPoint"></typeparam>
    public interface IEntryPointContext<out TEntryPoint> : IEntryPointContext
        where TEntryPoint : IEntryPoint
    {
        /// <summary>
        /// Свойство для доступа к единой точке входа
        /// </summary>
        new TEntryPoint EntryPoint { get; }
    }
}
