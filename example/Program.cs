// A caller's short program: it declares its own domain-object and mapper interfaces, hands a small
// IMappers of its own to the library and prints what the library's concrete code gives back.
using System.Reflection;
using Acme.Wattle.Common.Exceptions;
using Acme.Wattle.DomainObjects.Interfaces;
using Acme.Wattle.Mappers.Interfaces;
using Microsoft.Extensions.Logging;

// The null-forgiving operator means that a missing attribute would fail here with a
// NullReferenceException rather than yield a null id.
var orderTypeId = typeof(IOrder).GetCustomAttribute<DomainObjectInterfaceAttribute>()!.DomainObjectTypeId;
Console.WriteLine($"IOrder type id: {orderTypeId}");
Console.WriteLine($"Display name, default: {WellknownDomainObjectDisplayNames.GetDisplayName(orderTypeId)}");
// The provider is static, so from here on every GetDisplayName call in the process goes through
// this lambda: "Order" for IOrder's id and the Guid's text for any other id.
WellknownDomainObjectDisplayNames.DisplayNamesProvider = typeId => typeId == orderTypeId ? "Order" : typeId.ToString();
Console.WriteLine($"Display name, with a provider: {WellknownDomainObjectDisplayNames.GetDisplayName(orderTypeId)}");

// ExampleMappers is a dictionary, so this initializer files PriceMapper under the id read from
// IPriceMapper's attribute, which is the id GetMapper<IPriceMapper> looks up.
var mappers = new ExampleMappers { [typeof(IPriceMapper).GetCustomAttribute<MapperInterfaceAttribute>()!.MapperId] = new PriceMapper() };
var priceMapper = mappers.GetMapper<IPriceMapper>();
// Price(3) is 3 * 2.5m, so this prints 7.5.
Console.WriteLine($"GetMapper<IPriceMapper>: {priceMapper.GetType().Name}, price of 3 items = {priceMapper.Price(3)}");

Console.Write(new ExceptionPolicyNotfication(LogLevel.Warning, "Order rejected", "stock is empty",
    new Dictionary<string, string> { ["order"] = "42", ["sku"] = "A-7" }));

try
{
    // This marks the exception and throws it in one call, so the catch below reads
    // HasNoRollbackUnitOfWork as true.
    new WorkflowException("Order is closed").ThrowWorkflowExceptionWithNoRollbackUnitOfWork();
}
catch (WorkflowException exception)
{
    Console.WriteLine($"Caught '{exception.Message}', HasNoRollbackUnitOfWork = {exception.HasNoRollbackUnitOfWork()}");
}

Console.WriteLine($"Newtonsoft.Json: {Newtonsoft.Json.JsonConvert.SerializeObject(CommonWorkflowException.Unexpected)}");
Console.WriteLine($"System.Text.Json: {System.Text.Json.JsonSerializer.Serialize(CommonWorkflowException.Unexpected)}");

[DomainObjectInterface("6f1c2a3e-0b7d-4c1e-9a55-2d8e4f3b1a90")]
public interface IOrder : IDomainObject
{
}

[MapperInterface("0d4e8b52-7a61-4f0c-b2d3-91c5e6a7f814")]
public interface IPriceMapper : IMapper
{
    decimal Price(int count);
}

class PriceMapper : IPriceMapper
{
    public decimal Price(int count) => count * 2.5m;
}

class ExampleMappers : Dictionary<Guid, IMapper>, IMappers
{
    /// <summary>
    /// The indexer throws KeyNotFoundException for an id that was never added.
    /// </summary>
    public IMapper GetMapper(Guid mapperId) => this[mapperId];
}
