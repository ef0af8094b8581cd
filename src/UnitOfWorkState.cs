namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Current state of a unit of work, read through IUnitOfWork.State.
    /// </summary>
    public enum UnitOfWorkState
    {
    }
}
