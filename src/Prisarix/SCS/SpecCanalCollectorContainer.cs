/*
 * Accumulates specification objects from several sources into one hash set, so an object appended
 * more than once is stored once.
 */
using System.Collections.Generic;
using Prisarix.CAE.Model.BoM;

namespace Prisarix.SCS
{
    public sealed class SpecCanalCollectorContainer : ISpecCanalCollectorContainer
    {
        public HashSet<IDbSpecificationObject> ResultData { get; } = new();

        public void AppendDbObjects(IEnumerable<IDbSpecificationObject> dbSpecificationObjects)
        {
            Guard.ThrowIf.Argument.IsNull(dbSpecificationObjects, nameof(dbSpecificationObjects));
            // The argument is checked for null; its items are merged by the set's equality, so
            // duplicates are dropped.
            ResultData.UnionWith(dbSpecificationObjects);
        }
    }
}
