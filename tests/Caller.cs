/*
 * Declares the interfaces a caller would own, some marked with id attributes and some left
 * unmarked, and a helper that builds a register-set substitute. The other test files build on
 * these. The marked interfaces let the lookup extensions find an id, and the unmarked ones make
 * those lookups fail.
 */
using Acme.Wattle.DomainObjects.Interfaces;
using Acme.Wattle.Mappers.Interfaces;
using NSubstitute;

// WellknownDomainObjectDisplayNames is static and one test replaces its provider.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Acme.Wattle.DomainObjects.Interfaces.Tests
{
    // What a caller declares and hands in: its marked interfaces and a register set.
    [DomainObjectInterface(Caller.OrderType)]
    public interface IOrder : IDomainObject { }

    public interface IUnmarkedObject : IDomainObject { }

    /// <summary>
    /// IOrderRegister carries the same type id as IOrder, so a lookup through either interface's
    /// attribute lands on OrderTypeId.
    /// </summary>
    [DomainObjectRegistersInterface(Caller.OrderType)]
    public interface IOrderRegister : IDomainObjectRegister { }

    public interface IUnmarkedRegister : IDomainObjectRegister { }

    public interface IOrderDataMapper : IDomainObjectDataMapper { }

    [MapperInterface(Caller.PriceMapper)]
    public interface IPriceMapper : IMapper { }

    public interface IUnmarkedMapper : IMapper { }

    static class Caller
    {
        /// <summary>
        /// Attribute arguments must be constants, so the ids are kept as strings; OrderTypeId is
        /// the parsed Guid that the substitutes are keyed by.
        /// </summary>
        public const string OrderType = "6f1c2a3e-0b7d-4c1e-9a55-2d8e4f3b1a90";
        public const string PriceMapper = "0d4e8b52-7a61-4f0c-b2d3-91c5e6a7f814";
        public static readonly Guid OrderTypeId = new Guid(OrderType);

        public static IDomainObjectRegisters Registers(IDomainObjectRegister register)
        {
            var registers = Substitute.For<IDomainObjectRegisters>();
            // Only OrderTypeId is configured: the callback fills the out argument at index 1 with
            // the given register and returns true. Any other id gets NSubstitute's default of
            // false with a null out value, which the tests use as the missing case.
            registers.TryGetRegister(OrderTypeId, out Arg.Any<IDomainObjectRegister>())
                .Returns(call => { call[1] = register; return true; });
            return registers;
        }
    }
}
