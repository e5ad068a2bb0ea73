/*
 * The shape of an object: a global identifier plus a read-only list of properties.
 */
using System.Collections.Generic;

namespace Prisarix.EBimSerializer.Serialize
{
    public interface IEBimObject
    {
        EBimGlobalId GlobalId { get; }
        IReadOnlyList<PropertyInfo> Properties { get; }
    }
}
