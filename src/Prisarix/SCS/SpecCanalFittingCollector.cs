/*
 * Collects database objects for fittings. It scans every fitting container in the input, keeps the
 * children that pass the marker filter, and merges the objects each fitting yields for its
 * FittingCount into one set.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.Extensions;

namespace Prisarix.SCS
{
    public sealed class SpecCanalFittingCollector : IExtraObjectCollector
    {
        public HashSet<IDbSpecificationObject> CollectObjects(IAcadNet net,
            HashSet<IDbSpecificationObject> objList, HashSet<IDbSpecificationObject> rootSpecObjects,
            IMarkersFiltersInfo specFiltersInfo)
        {
            var result = new HashSet<IDbSpecificationObject>();

            // Items that do not implement IFittingContainerObject are ignored, and fittings the
            // filter hides are skipped.
            foreach (var container in objList.OfType<IFittingContainerObject>())
            foreach (var fitting in container.GetChildren<IFittingDataObject>().Where(specFiltersInfo.ShowObject))
            {
                Guard.ThrowIf.Variable.IsNull(fitting, nameof(fitting));
                // The fitting's own FittingCount is passed along, so the fitting decides how many
                // objects, or what quantities, it returns.
                result.AddRange(fitting.GetDbObjects(specFiltersInfo, fitting.FittingCount));
            }

            return result;
        }
    }
}
