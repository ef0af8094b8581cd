namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Outcome of checking a unit of work before commit.
    /// </summary>
    public enum UnitOfWorkCommitVerifyingResult
    {
    }
}
