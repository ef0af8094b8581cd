/*
 * Extends a register with queries scoped to a context value: enumerate the typed objects for a
 * context, or count them, sync or async. TContext must implement IEquatable, so contexts can be
 * compared by value.
 */
namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// TDomainObject is out, so this register can be used where a register of a base domain object
    /// type is expected.
    /// </summary>
    public interface IDomainObjectRegisterWithContext<out TDomainObject, in TContext> : IDomainObjectRegister 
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
    }
}
