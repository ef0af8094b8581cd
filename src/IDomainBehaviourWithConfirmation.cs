/*
 * Extends a domain behaviour with setters that register callbacks for any, successful and failed
 * outcomes, returning the interface so calls can be chained. The plain setters take a sync and an
 * async delegate; the All setters take only a sync one.
 */
namespace Acme.Wattle.DomainObjects.Interfaces
{
    public interface IDomainBehaviourWithConfirmation : IDomainBehaviour
    {
        IDomainBehaviourWithConfirmation SetAny(Action action, Func<ValueTask> actionAsync);
        IDomainBehaviourWithConfirmation SetAnyAll(Action action);
        IDomainBehaviourWithConfirmation SetSuccessful(Action successful, Func<ValueTask> successfulAsync);
        IDomainBehaviourWithConfirmation SetSuccessfulAll(Action successful);
        IDomainBehaviourWithConfirmation SetFail(Action fail, Func<ValueTask> failAsync);
        IDomainBehaviourWithConfirmation SetFailAll(Action fail);
    }
}
