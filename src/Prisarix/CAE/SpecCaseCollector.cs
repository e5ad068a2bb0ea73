#nullable disable
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;

namespace Prisarix.CAE
{
    /// <summary>
    /// Adds to the specification the cases (ElDbCase) that stand under the objects already listed,
    /// such as the cases of a case point: the ordinary walk does not reach them. Only direct
    /// children are visited, and a case the marker filters hide is left out.
    /// </summary>
    public sealed class SpecCaseCollector : IExtraObjectCollector
    {
        public HashSet<IDbSpecificationObject> CollectObjects(IAcadNet net,
            HashSet<IDbSpecificationObject> rootObjects,
            HashSet<IDbSpecificationObject> rootSpecObjects,
            IMarkersFiltersInfo specFiltersInfo)
        {
            var result = new HashSet<IDbSpecificationObject>();

            foreach (var owner in rootObjects.OfType<IAcadObject>())
            foreach (var dbCase in owner.GetChildren<ElDbCase>().Where(specFiltersInfo.ShowObject))
            {
                result.Add(dbCase);
            }

            return result;
        }
    }
}
