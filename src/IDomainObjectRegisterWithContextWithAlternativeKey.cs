/*
 * Joins single-context queries and alternative-key lookups on one register: enumerate or count the
 * typed objects for a context value, and check for or find one by key, each sync or async.
 * Deriving only from IDomainObjectRegister, it is neither an IDomainObjectRegisterWithContext nor
 * an IDomainObjectRegisterWithAlternativeKey.
 */
namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// TDomainObject stays invariant because it appears inside ValueTask&lt;TDomainObject&gt;.
    /// </summary>
    public interface IDomainObjectRegisterWithContextWithAlternativeKey<TDomainObject, in TAlternativeKey, in TContext> : IDomainObjectRegister
        where TDomainObject : class, IDomainObject
        where TContext : IEquatable<TContext>
    {
        IEnumerable<TDomainObject> GetEnumeratorByContext(TContext context);
        IAsyncEnumerable<TDomainObject> GetEnumeratorByContextAsync(TContext context, CancellationToken cancellationToken = default);
        /// <summary>
        /// Метод получения количества объектов в регистре по контексту
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        long GetObjectsCountByContext(TContext context);
        ValueTask<long> GetObjectsCountByContextAsync(TContext context, CancellationToken cancellationToken = default);

        ValueTask<bool> ExistsByKeyAsync(TAlternativeKey key, CancellationToken cancellationToken = default);
        bool ExistsByKey(TAlternativeKey key);
        ValueTask<TDomainObject> FindByKeyAsync(TAlternativeKey key, CancellationToken cancellationToken = default);
        TDomainObject FindByKey(TAlternativeKey key);
    }
}
