/*
 * Wire specification for one room. Its entries are gathered once, in the constructor, by running
 * each of the room contour's area objects through the shared collector.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.WireCommon.Reports
{
    public sealed class WireSpecificationRoom : SpecificationRoom
    {
        /// <summary>
        /// SpecObjects is a get-only snapshot taken here, so later changes to the contour's area
        /// objects do not show up in it.
        /// </summary>
        public WireSpecificationRoom(RoomContour contour) : base(contour) => SpecObjects = CollectSpecData();

        private IReadOnlyList<IDbSpecificationObject> CollectSpecData()
        {
            var specObjects = new List<IDbSpecificationObject>();

            foreach (var areaObject in RoomContour.AreaObjects)
            {
                WireSpecObjectCollector.CollectSpecData(specObjects, areaObject);
            }

            return specObjects;
        }

        public override IReadOnlyList<IDbSpecificationObject> SpecObjects { get; }
    }
}
