/*
 * Combines two-context queries with a lookup by an alternative key. Objects can be enumerated or
 * counted by a value of either context, and checked for or fetched by one key. Every query has
 * sync and async forms, and the finds return the typed object. The interface derives only from
 * IDomainObjectRegister, so it cannot be assigned to IDomainObjectRegisterWithContext2 or
 * IDomainObjectRegisterWithAlternativeKey.
 */
namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// TDomainObject cannot be out here because FindByKeyAsync wraps it in
    /// ValueTask&lt;TDomainObject&gt;, whose type argument is invariant; the key and context types
    /// are in.
    /// </summary>
    public interface IDomainObjectRegisterWithContext2WithAlternativeKey<TDomainObject, in TAlternativeKey, in TContext1, in TContext2>
        : IDomainObjectRegister
        where TDomainObject : class, IDomainObject
        where TContext1 : IEquatable<TContext1>
        where TContext2 : IEquatable<TContext2>
    {
        IEnumerable<TDomainObject> GetEnumeratorByContext1(TContext1 context);
        IAsyncEnumerable<TDomainObject> GetEnumeratorByContext1Async(TContext1 context, CancellationToken cancellationToken = default);
        /// <summary>
        /// Метод получения количества объектов в регистре по контексту 1
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        long GetObjectsCountByContext1(TContext1 context);
        ValueTask<long> GetObjectsCountByContext1Async(TContext1 context, CancellationToken cancellationToken = default);
        IEnumerable<TDomainObject> GetEnumeratorByContext2(TContext2 context);
        IAsyncEnumerable<TDomainObject> GetEnumeratorByContext2Async(TContext2 context, CancellationToken cancellationToken = default);
        /// <summary>
        /// Метод получения количества объектов в регистре по контексту 2
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        long GetObjectsCountByContext2(TContext2 context);
        ValueTask<long> GetObjectsCountByContext2Async(TContext2 context, CancellationToken cancellationToken = default);

        ValueTask<bool> ExistsByKeyAsync(TAlternativeKey key, CancellationToken cancellationToken = default);
        bool ExistsByKey(TAlternativeKey key);
        ValueTask<TDomainObject> FindByKeyAsync(TAlternativeKey key, CancellationToken cancellationToken = default);
        TDomainObject FindByKey(TAlternativeKey key);
    }
}
