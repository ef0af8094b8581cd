/*
 * Tags an interface with a domain object type id, parsing the constructor's string into a Guid
 * once so the getter just returns it.
 */
using System;
using System.Runtime.CompilerServices;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    [AttributeUsage(AttributeTargets.Interface)]
    public class DomainObjectInterfaceAttribute : Attribute
    {
        readonly Guid domainObjectTypeId;


        public DomainObjectInterfaceAttribute(string domainObjectTypeId)
        {
            if(domainObjectTypeId == null)
            {
                throw new ArgumentNullException(nameof(domainObjectTypeId));
            }


            // A malformed string makes new Guid throw, which surfaces when reflection instantiates
            // the attribute.
            this.domainObjectTypeId = new Guid(domainObjectTypeId);
        }

        public Guid DomainObjectTypeId
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get { return domainObjectTypeId; }
        }
    }
}
