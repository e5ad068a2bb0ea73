/*
 * Finished schema, identified by Guid and name, and the source of new entities.
 */
using System;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitSchema
    {
        Guid Guid { get; }
        string SchemaName { get;  }

        IRevitEntity CreateEntity();
    }
}
