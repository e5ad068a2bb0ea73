/*
 * Specification room whose objects are the specification objects among its room contour's area
 * objects. The list is taken once in the constructor, so later changes to the contour's area
 * objects are not reflected.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.CAE.RoomsAndFloors;

namespace Prisarix.Piping.Common.Specification
{
    public sealed class HeatingSpecificationRoom : SpecificationRoom
    {
        public HeatingSpecificationRoom(RoomContour contour)
            : base(contour)
        {
            Guard.ThrowIf.Argument.IsNull(contour);
            SpecObjects = ((IAreaContour)contour).AreaObjects.OfType<IDbSpecificationObject>().ToList();
        }

        public override IReadOnlyList<IDbSpecificationObject> SpecObjects { get; }
    }
}
