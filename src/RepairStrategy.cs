/*
 * Repair modes for register Repair calls; the default value 0 matches neither member.
 */
namespace Acme.Wattle.DomainObjects.Interfaces
{
    public enum RepairStrategy
    {
        Hard = 1,
        Lazy = 2
    }
}
