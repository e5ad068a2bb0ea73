/*
 * Specification room for the objects on a floor that lie in no room.
 */
using System.Collections.Generic;

using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Report.Specification.BuildingModel;

namespace Prisarix.WireCommon.Reports
{
    public sealed class WireEmptySpecificationRoom : EmptySpecificationRoom
    {
        public WireEmptySpecificationRoom(SpecificationFloor specificationFloor) : base(specificationFloor) { }

        public override IReadOnlyList<IDbSpecificationObject> SpecObjects
        {
            get
            {
                // Rebuilt on every read. Each object in ObjectsWithNoRoom passes through the
                // shared wire collector, which may add zero, one or several entries, so every
                // caller gets a fresh list.
                var specObjects = new List<IDbSpecificationObject>();
                foreach (var areaObject in ObjectsWithNoRoom)
                {
                    WireSpecObjectCollector.CollectSpecData(specObjects, areaObject);
                }

                return specObjects;
            }

        }
    }
}
