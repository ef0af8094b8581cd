/*
 * Adds lookups by a second key type to a register: existence checks return a bool and finds return
 * the typed object, each in sync and async form.
 */
namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Интерфейс регистра объектов
    /// </summary>
    public interface IDomainObjectRegisterWithAlternativeKey<TDomainObject, in TAlternativeKey> : IDomainObjectRegister
        where TDomainObject : class, IDomainObject
    {
        ValueTask<bool> ExistsByKeyAsync(TAlternativeKey key, CancellationToken cancellationToken = default);
        bool ExistsByKey(TAlternativeKey key);
        /// <summary>
        /// TDomainObject cannot be declared out because it appears inside
        /// ValueTask&lt;TDomainObject&gt;, whose type argument is invariant.
        /// </summary>
        ValueTask<TDomainObject> FindByKeyAsync(TAlternativeKey key, CancellationToken cancellationToken = default);
        TDomainObject FindByKey(TAlternativeKey key);
    }
}
