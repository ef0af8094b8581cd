namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Data from which a register or an activator creates a new domain object.
    /// </summary>
    public interface IDomainObjectTemplate
    {
    }
}
