namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Stage a unit of work has reached, handed to behaviours and to register repair.
    /// </summary>
    public enum UnitOfWorkStages
    {
    }
}
