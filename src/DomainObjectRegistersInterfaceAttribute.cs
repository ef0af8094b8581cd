/*
 * Carries a domain object type id for an interface in the same shape as
 * DomainObjectInterfaceAttribute: null is rejected, then the string is parsed to a Guid.
 */
using System;
using System.Runtime.CompilerServices;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    [AttributeUsage(AttributeTargets.Interface)]
    public class DomainObjectRegistersInterfaceAttribute : Attribute
    {
        readonly Guid domainObjectTypeId;


        public DomainObjectRegistersInterfaceAttribute(string domainObjectTypeId)
        {
            if(domainObjectTypeId == null)
            {
                throw new ArgumentNullException(nameof(domainObjectTypeId));
            }


            // Any format error raised here reaches the code that reads the attribute through
            // reflection.
            this.domainObjectTypeId = new Guid(domainObjectTypeId);
        }

        public Guid DomainObjectTypeId
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get { return domainObjectTypeId; }
        }
    }
}
