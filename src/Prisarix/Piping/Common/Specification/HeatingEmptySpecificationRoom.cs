using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Report.Specification.BuildingModel;

namespace Prisarix.Piping.Common.Specification
{
    /// <summary>
    /// Specification room for a floor's objects that lie in no room. Its list is the specification
    /// objects among ObjectsWithNoRoom, built anew on every read of SpecObjects.
    /// </summary>
    public sealed class HeatingEmptySpecificationRoom : EmptySpecificationRoom
    {
        public HeatingEmptySpecificationRoom(SpecificationFloor specificationFloor)
            : base(specificationFloor)
        {
        }

        public override IReadOnlyList<IDbSpecificationObject> SpecObjects => ObjectsWithNoRoom.OfType<IDbSpecificationObject>().ToList();
    }
}
