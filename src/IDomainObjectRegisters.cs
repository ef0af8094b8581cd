using Acme.Wattle.Infrastructures.Interfaces.Monitors;
using System.Collections;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    /// <summary>
    /// Set of registers, keyed by object type and enumerable as a whole.
    /// </summary>
    public interface IDomainObjectRegisters : IDisposable, IDrivenObject, IDeferredReadyObject, IEnumerable<IDomainObjectRegister>
    {
        /// <summary>
        /// Monitor that reports the state of the register set.
        /// </summary>
        IInfrastructureMonitorDomainObjectRegisters InfrastructureMonitor { get; }

        /// <summary>
        /// Метод получения регистра
        /// </summary>
        /// <param name="typeId">Тип объекта в регистре</param>
        /// <param name="register">Регистр</param>
        /// <returns></returns>
        bool TryGetRegister(Guid typeId, out IDomainObjectRegister register);
    }
}
