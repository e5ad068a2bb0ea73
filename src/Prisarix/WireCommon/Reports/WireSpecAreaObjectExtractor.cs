/*
 * Adapter that lets territory specification code pull wire specification entries out of a single
 * area object.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Report.TerritorySpecification;

namespace Prisarix.WireCommon.Reports
{
    public sealed class WireSpecAreaObjectExtractor : ISpecAreaObjectExtractor
    {
        public IEnumerable<IDbSpecificationObject> Extract(IAreaObject areaObject)
        {
            // A new list is filled by the shared collector on every call; an area contour yields
            // an empty sequence.
            var specObjects = new List<IDbSpecificationObject>();
            WireSpecObjectCollector.CollectSpecData(specObjects, areaObject);

            return specObjects;
        }
    }
}
