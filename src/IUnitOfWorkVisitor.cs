namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Receives a callback from a unit of work before it is disposed.
    /// </summary>
    public interface IUnitOfWorkVisitor
    {
        /// <summary>
        /// Метод вызывается перед освобождением единицы работы
        /// </summary>
        void VisitDispose();
    }
}
