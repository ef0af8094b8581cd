/*
 * Extends a register with two independent context dimensions. For either one, callers can
 * enumerate the typed domain objects matching a context value or count them, synchronously or
 * asynchronously. Both context types must implement IEquatable.
 */
namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// TDomainObject is out and both contexts are in, so a register of derived objects can stand in
    /// where one of a base object type is expected.
    /// </summary>
    public interface IDomainObjectRegisterWithContext2<out TDomainObject, in TContext1, in TContext2> : IDomainObjectRegister
        where TDomainObject : class, IDomainObject
        where TContext1 : IEquatable<TContext1>
        where TContext2 : IEquatable<TContext2>
    {
        /// <summary>
        /// The Context1 and Context2 methods have distinct names, so calls stay unambiguous when
        /// both context type arguments are the same type.
        /// </summary>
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
    }
}
