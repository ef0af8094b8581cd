// Stand-in for the maker's Acme.Wattle.Infrastructures.Interfaces.Monitors assembly, which no
// registry serves: the monitor types the library names, used only as types.
namespace Acme.Wattle.Infrastructures.Interfaces.Monitors
{
    public interface IInfrastructureMonitor { }
    public interface ISnapShotInfrastructureMonitor { }
    public interface IInfrastructureMonitorDrivenObject { }
    public interface IInfrastructureMonitorEntryPoint { }
    public interface IInfrastructureMonitorDomainObjectRegister { }
    public interface IInfrastructureMonitorDomainObjectRegisters { }
    public interface IInfrastructureMonitorDomainObjectDataMapper { }
    public interface IInfrastructureMonitorDomainObjectDataMappers { }
    public interface IInfrastructureMonitorExceptionPolicy { }
    public interface IInfrastructureMonitorIdentityCache { }
    public interface IInfrastructureMonitorLocksPool { }
    public interface IInfrastructureMonitorQueueProcessor { }
    public interface IInfrastructureMonitorScheduledService { }
}
