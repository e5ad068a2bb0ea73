/*
 * Makes Revit planes and sketch planes from a normal and an origin. A static helper works on raw
 * Revit XYZ values, while the instance methods take platform values and return wrappers.
 */
using Prisarix.Geometry.Objects;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.Extensions;
using Prisarix.RPlatform.Realization.General;
using Prisarix.ValueObjects.Common;
using RPlane = Autodesk.Revit.DB.Plane;
using RXyz = Autodesk.Revit.DB.XYZ;

// ReSharper disable CheckNamespace
namespace Prisarix.RPlatform.Realization.Geometry
{
    internal sealed class PlaneFactory : IPlaneFactory
    {
        public static RPlane CreateByNormalAndOrigin(RXyz normal, RXyz origin)
        {
            return RPlane.CreateByNormalAndOrigin(normal, origin);
        }

        public IPlane CreateByNormalAndOrigin(Vector3D normal, Position3D origin)
        {
            return new Plane(RPlane.CreateByNormalAndOrigin(normal.ToXyz(), origin.ToXyz()));
        }

        public IRevitSketchPlane CreateSketchPlaneByNormalAndOrigin(IRevitDocument document, Vector3D normal, Position3D origin)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(origin, nameof(origin));
            var plane = RPlane.CreateByNormalAndOrigin(normal.ToXyz(), origin.ToXyz());
            // Creating a sketch plane adds an element to the document, so it needs an open Revit
            // transaction.
            return new RevitSketchPlane(Autodesk.Revit.DB.SketchPlane.Create(((RevitDocument)document).Document, plane));
        }
    }
}
