using System;
using System.Collections.Generic;

namespace Datos.WTNT.Util
{
    /// <summary>
    /// One meta descriptor per entity type, shared by all instances of that type.
    /// </summary>
    public class WTDataBoundMetaCache : Dictionary<Type, WTDataBoundMetaDescriptor>
    {
        public void Register(Type entityType, WTDataBoundMetaDescriptor descriptor)
        {
            this[entityType] = descriptor;
        }
    }
}
