/*
 * Builds floor contour objects. CreateFloor copies the given points into a list and asks the
 * object factory for a TbFloorContour attached to a newly created net, failing loudly if nothing
 * is produced. Both factories are null-checked when the instance is constructed.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.IFaces;
using Prisarix.Acad.Net;
using Prisarix.Piping.Common.Base;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Piping.Common.Module
{
    [Component]
    public sealed class FloorContourFactory : IFloorContourFactory
    {
        private readonly IWoObjectFactory _woObjectFactory;
        private readonly IAcadNetFactory _netFactory;

        public FloorContourFactory(IWoObjectFactory woObjectFactory, IAcadNetFactory netFactory)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
            _woObjectFactory = woObjectFactory;
            _netFactory = netFactory;
        }

        /// <summary>
        /// Every call obtains its own net from NewNet, so two floors created here never share a
        /// net. Points are passed on in the order given.
        /// </summary>
        public IBuildingModelFloorContour CreateFloor(
            IReadOnlyList<Point3d> contourList)
        {
            var contour =
                _woObjectFactory.CreateContour<TbFloorContour>(_netFactory.NewNet(),
                    contourList.ToList());
            // A null result from the object factory raises an exception instead of being returned
            // to the caller.
            Guard.ThrowIf.Variable.IsNull(contour, nameof(contour));
            return contour;
        }
    }
}
