/*
 * Maps a domain object type id to a display name through a replaceable static delegate that by
 * default returns the Guid's string.
 */
using System.Runtime.CompilerServices;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    public static class WellknownDomainObjectDisplayNames
    {
        public static Func<Guid, string> DisplayNamesProvider = (typeId) => { return typeId.ToString(); };

        /// <summary>
        /// The pattern match reads the field once into a local, so a concurrent switch to null
        /// falls back to ToString instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static string GetDisplayName(Guid typeId) => DisplayNamesProvider is Func<Guid, string> provider ? provider(typeId) : typeId.ToString();
    }
}
