namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Declares which kind of change a domain object's data is requested for, passed to GetData.
    /// </summary>
    public enum DomainObjectDataTarget
    {
        /// <summary>
        /// Акция изменения объекта домена
        /// </summary>
        Update = 1,
        /// <summary>
        /// Акция создания объекта домена
        /// </summary>
        Create = 2,
        /// <summary>
        /// Акция удаления объекта домена
        /// </summary>
        Delete = 3,
        /// <summary>
        /// Акция версионирования объекта домена
        /// </summary>
        Version = 4
    }
}
