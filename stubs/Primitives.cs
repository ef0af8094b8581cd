// Stand-in for the maker's Acme.Wattle.Primitives assembly, which no registry serves: the
// statistics types the library names, used only as property types.
namespace Acme.Wattle.Primitives
{
    public class TimeStatistics { }
    public class ValueStatistics { }
}
