/*
 * Works like the alternative-key register but with two independent key types. Each key has its own
 * Exists and Find methods, sync and async, and the finds return the typed object rather than
 * IDomainObject.
 */
namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface IDomainObjectRegisterWithAlternativeKey2<TDomainObject, in TAlternativeKey1, in TAlternativeKey2> : IDomainObjectRegister
        where TDomainObject : class, IDomainObject
    {
        /// <summary>
        /// Key1 and Key2 are separate method names rather than overloads, so a call stays
        /// unambiguous when both key type arguments are the same type.
        /// </summary>
        ValueTask<bool> ExistsByKey1Async(TAlternativeKey1 key1, CancellationToken cancellationToken = default);
        ValueTask<bool> ExistsByKey2Async(TAlternativeKey2 key2, CancellationToken cancellationToken = default);
        bool ExistsByKey1(TAlternativeKey1 key1);
        bool ExistsByKey2(TAlternativeKey2 key2);
        ValueTask<TDomainObject> FindByKey1Async(TAlternativeKey1 key1, CancellationToken cancellationToken = default);
        ValueTask<TDomainObject> FindByKey2Async(TAlternativeKey2 key2, CancellationToken cancellationToken = default);
        TDomainObject FindByKey1(TAlternativeKey1 key1);
        TDomainObject FindByKey2(TAlternativeKey2 key2);
    }
}
