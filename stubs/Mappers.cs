// Stand-in for the maker's Acme.Wattle.Mappers.Interfaces and Acme.Wattle.Mappers.Primitives
// assemblies, which no registry serves: only the types and members that the library uses.
namespace Acme.Wattle.Mappers.Interfaces
{
    /// <summary>
    /// Session through which mappers read and write data.
    /// </summary>
    public interface IMappersSession
    {
    }

    /// <summary>
    /// A data mapper.
    /// </summary>
    public interface IMapper
    {
    }

    /// <summary>
    /// Set of mappers, keyed by mapper id.
    /// </summary>
    public interface IMappers
    {
        IMapper GetMapper(Guid mapperId);
    }

    /// <summary>
    /// Marks a mapper interface with its mapper id; the string must parse as a Guid.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface)]
    public class MapperInterfaceAttribute : Attribute
    {
        public MapperInterfaceAttribute(string mapperId)
        {
            MapperId = new Guid(mapperId);
        }

        public Guid MapperId { get; }
    }
}

namespace Acme.Wattle.Mappers.Primitives
{
    /// <summary>
    /// Data of one object as a mapper reads or writes it.
    /// </summary>
    public interface IMapperDto
    {
    }
}
