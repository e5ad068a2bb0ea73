/*
 * A component factory that returns a new prefab properties wrapper for a database object and
 * sub-element number, typed as object. It checks for null itself, so the failure is reported at
 * the factory call.
 */
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Db;
using Prisarix.Data;
using Prisarix.Utils;

namespace Prisarix.CAE.Objects.Prefab
{
    [Component]
    internal sealed class PrefabElementPropertiesObjectFactory : IPrefabElementPropertiesObjectFactory
    {
        /// <inheritdoc />
        public object Create(IDbObject dbObject, int subId)
        {
            Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            return new PrefabElementPropertiesObject(dbObject, subId);
        }
    }
}
