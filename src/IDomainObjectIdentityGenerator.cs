namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Supplies the identities given to new domain objects.
    /// </summary>
    public interface IDomainObjectIdentityGenerator
    {
        /// <summary>
        /// Метод получения значения следующего идентификатора объекта
        /// </summary>
        /// <returns></returns>
        long GetNextIdentity();
        /// <summary>
        /// Метод асинхронного получения значения следующего идентификатора объекта
        /// </summary>
        /// <returns></returns>
        ValueTask<long> GetNextIdentityAsync(CancellationToken cancellationToken = default);
    }
}
