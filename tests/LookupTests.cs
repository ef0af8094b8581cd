/*
 * Tests the lookup extensions over mapper sets, register sets, a single register and a unit of
 * work, all built from substitutes. A found case must return the very substitute that was wired
 * in. Missing ids, unmarked interfaces and a failed cast are expected to raise InternalException,
 * while the Try forms return false with a null out value.
 */
using Acme.Wattle.Common.Exceptions;
using Acme.Wattle.Mappers.Interfaces;
using NSubstitute;
using Xunit;

namespace Acme.Wattle.DomainObjects.Interfaces.Tests
{
    public class LookupTests
    {
        readonly IOrder order = Substitute.For<IOrder>();
        readonly IOrderRegister register = Substitute.For<IOrderRegister>();
        /// <summary>
        /// This field is assigned in the constructor because a field initializer cannot read the
        /// register field.
        /// </summary>
        readonly IDomainObjectRegisters registers;
        readonly IUnitOfWork unitOfWork = Substitute.For<IUnitOfWork>();

        public LookupTests()
        {
            registers = Caller.Registers(register);
            // The unit of work's Registers returns the same set, so FindRegister on the unit of
            // work reaches the same register.
            unitOfWork.Registers.Returns(registers);
        }

        [Fact]
        public void GetMapper_asks_for_the_id_of_the_mapper_interface()
        {
            var mapper = Substitute.For<IPriceMapper>();
            var mappers = Substitute.For<IMappers>();
            // Only the Guid parsed from IPriceMapper's attribute text is configured, so
            // GetMapper<IPriceMapper> succeeds only by reading that attribute.
            mappers.GetMapper(new Guid(Caller.PriceMapper)).Returns(mapper);

            Assert.Same(mapper, mappers.GetMapper<IPriceMapper>());
            // IUnmarkedMapper has no MapperInterface attribute, so no id can be read and
            // InternalException is expected.
            Assert.Throws<InternalException>(() => mappers.GetMapper<IUnmarkedMapper>());
        }

        [Fact]
        public void A_register_lists_its_objects_as_the_type_with_the_filter_and_page_handed_on()
        {
            // The register returns plain IDomainObject sequences; the typed overloads must pass
            // the filter "open" and the page arguments 2 and 10 through unchanged.
            register.GetObjectEnumerator("open").Returns(new IDomainObject[] { order, order });
            register.GetObjectCollectionPage(2, 10, "open").Returns(new List<IDomainObject> { order });

            // Assert.Equal compares sequences item by item in order, so the order must appear
            // twice.
            Assert.Equal(new[] { order, order }, register.GetObjectEnumerator<IOrder>("open"));
            Assert.Equal(new[] { order }, register.GetObjectCollectionPage<IOrder>(2, 10, "open"));
        }

        [Fact]
        public async Task A_register_creates_an_object_from_the_template_as_the_type()
        {
            var template = Substitute.For<IDomainObjectTemplate>();
            register.New(template).Returns(order);
            // Arg.Any on the token lets NewAsync<IOrder>(template) below match whatever token the
            // extension passes.
            register.NewAsync(template, Arg.Any<CancellationToken>()).Returns(new ValueTask<IDomainObject>(order));

            Assert.Same(order, register.New<IOrder>(template));
            Assert.Same(order, await register.NewAsync<IOrder>(template));
        }

        [Fact]
        public void A_data_mapper_is_found_by_type_id()
        {
            var mapper = Substitute.For<IOrderDataMapper>();
            var mappers = Substitute.For<IDomainObjectDataMappers>();
            // The callback writes the mapper into the out argument at index 1 and returns true;
            // other ids get false and null.
            mappers.TryGetMapper(Caller.OrderTypeId, out Arg.Any<IDomainObjectDataMapper>()).Returns(call => { call[1] = mapper; return true; });

            Assert.Same(mapper, mappers.GetMapper(Caller.OrderTypeId));
            Assert.Same(mapper, mappers.GetMapper<IOrderDataMapper>(Caller.OrderTypeId));
            // For a known id this returns true with the mapper; for the unknown id below it
            // returns false and leaves found null.
            Assert.True(mappers.TryGetDomainService<IOrderDataMapper>(Caller.OrderTypeId, out var found));
            Assert.Same(mapper, found);

            var missing = Guid.NewGuid();
            Assert.Throws<InternalException>(() => mappers.GetMapper(missing));
            Assert.Throws<InternalException>(() => mappers.GetMapper<IOrderDataMapper>(missing));
            Assert.False(mappers.TryGetDomainService<IOrderDataMapper>(missing, out found));
            Assert.Null(found);
        }

        [Fact]
        public void A_register_is_found_by_type_id_or_by_the_attribute_of_its_interface()
        {
            Assert.Same(register, registers.GetRegister(Caller.OrderTypeId));
            Assert.Same(register, registers.GetRegister<IOrderRegister>(Caller.OrderTypeId));
            Assert.True(registers.TryGetRegister<IOrderRegister>(Caller.OrderTypeId, out var found));
            Assert.Same(register, found);
            // No id is passed here: the first call reads it from IOrderRegister's
            // DomainObjectRegistersInterface attribute and the next from IOrder's
            // DomainObjectInterface attribute, and both yield OrderTypeId.
            Assert.Same(register, registers.GetRegister<IOrderRegister>());
            Assert.Same(register, registers.FindRegister<IOrder>());
            Assert.Same(register, unitOfWork.FindRegister<IOrder>());
            // The id comes from the first type argument's attribute, and the register is handed
            // back as the second type.
            Assert.Same(register, registers.GetRegisterAs<IOrderRegister, IDomainObjectRegister>());
        }

        [Fact]
        public void A_missing_register_attribute_or_interface_is_an_internal_exception()
        {
            var missing = Guid.NewGuid();

            Assert.Throws<InternalException>(() => registers.GetRegister(missing));
            Assert.Throws<InternalException>(() => registers.GetRegister<IOrderRegister>(missing));
            Assert.False(registers.TryGetRegister<IOrderRegister>(missing, out var found));
            Assert.Null(found);
            Assert.Throws<InternalException>(() => registers.GetRegister<IUnmarkedRegister>());
            Assert.Throws<InternalException>(() => registers.FindRegister<IUnmarkedObject>());
            Assert.Throws<InternalException>(() => unitOfWork.FindRegister<IUnmarkedObject>());
            Assert.Throws<InternalException>(() => registers.GetRegisterAs<IUnmarkedRegister, IDomainObjectRegister>());
            // IOrderRegister's id does find the register, but the substitute does not implement
            // IUnmarkedRegister, so the cast fails; the message must carry the target type's
            // assembly-qualified name.
            var notCast = Assert.Throws<InternalException>(() => registers.GetRegisterAs<IOrderRegister, IUnmarkedRegister>());
            Assert.Contains(typeof(IUnmarkedRegister).AssemblyQualifiedName, notCast.Message);
        }
    }
}
