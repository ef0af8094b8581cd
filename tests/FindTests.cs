/*
 * Tests the typed Find and FindAsync extensions on an entry-point context, using substitutes wired
 * in the constructor. Identity 7 resolves to the order and identity 8 to null. Without
 * throwException, or with it false, a null from the register comes back as default. With it true,
 * an InternalException is expected that names the type's display name and the identity.
 */
using Acme.Wattle.Common.Exceptions;
using NSubstitute;
using Xunit;

namespace Acme.Wattle.DomainObjects.Interfaces.Tests
{
    // Every level hands on to the next: context, entry point, provider, unit of work, register set, register.
    public class FindTests
    {
        readonly IOrder order = Substitute.For<IOrder>();
        readonly IDomainObjectRegister register = Substitute.For<IDomainObjectRegister>();
        readonly IEntryPointContext context = Substitute.For<IEntryPointContext>();

        public FindTests()
        {
            // The register reports the order's type id, the same id under which Caller.Registers
            // files it.
            register.TypeId.Returns(Caller.OrderTypeId);
            register.Find(7).Returns(order);
            // The cast picks NSubstitute's value overload of Returns; a bare null would be
            // ambiguous with the callback overload.
            register.Find(8).Returns((IDomainObject)null);
            register.FindAsync(7, Arg.Any<CancellationToken>()).Returns(new ValueTask<IDomainObject>(order));
            // Identity 8 gets an already completed ValueTask that holds null.
            register.FindAsync(8, Arg.Any<CancellationToken>()).Returns(new ValueTask<IDomainObject>((IDomainObject)null));
            var registers = Caller.Registers(register);
            var unitOfWork = Substitute.For<IUnitOfWork>();
            unitOfWork.Registers.Returns(registers);
            var provider = Substitute.For<IUnitOfWorkProvider>();
            provider.Instance.Returns(unitOfWork);
            var entryPoint = Substitute.For<IEntryPoint>();
            entryPoint.UnitOfWorkProvider.Returns(provider);
            context.EntryPoint.Returns(entryPoint);
        }

        [Fact]
        public void Find_reaches_the_register_of_the_type_and_gives_default_for_a_missing_object()
        {
            // Identity 7 is tried with the default overload and with an explicit true; both must
            // return the same substitute instance.
            Assert.Same(order, context.Find<IOrder>(7));
            Assert.Null(context.Find<IOrder>(8));
            Assert.Same(order, context.Find<IOrder>(7, throwException: true));
            Assert.Null(context.Find<IOrder>(8, throwException: false));
        }

        [Fact]
        public void Find_with_throwException_names_the_type_and_identity_of_a_missing_object()
        {
            var exception = Assert.Throws<InternalException>(() => context.Find<IOrder>(8, throwException: true));
            // The expected text is built with GetDisplayName, so it holds whatever name the
            // current provider gives, quoted, followed by the quoted identity 8.
            Assert.Contains($"'{WellknownDomainObjectDisplayNames.GetDisplayName(Caller.OrderTypeId)}' с идентити '8'", exception.Message);
        }

        [Fact]
        public async Task FindAsync_reaches_the_register_of_the_type_and_gives_default_for_a_missing_object()
        {
            Assert.Same(order, await context.FindAsync<IOrder>(7, CancellationToken.None));
            Assert.Null(await context.FindAsync<IOrder>(8, CancellationToken.None));
            Assert.Same(order, await context.FindAsync<IOrder>(7, throwException: true));
            Assert.Null(await context.FindAsync<IOrder>(8, throwException: false));
        }

        [Fact]
        public async Task FindAsync_with_throwException_names_the_type_and_identity_of_a_missing_object()
        {
            // AsTask turns the ValueTask into the Task that Assert.ThrowsAsync takes.
            var exception = await Assert.ThrowsAsync<InternalException>(() => context.FindAsync<IOrder>(8, throwException: true).AsTask());
            Assert.Contains($"'{WellknownDomainObjectDisplayNames.GetDisplayName(Caller.OrderTypeId)}' с идентити '8'", exception.Message);
        }
    }
}
