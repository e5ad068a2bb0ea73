/*
 * Picks the most specific wrapper for a host geometry object by testing its runtime type in a
 * fixed order. The input must be this layer's GeometryObject, whose host object is unwrapped.
 * Order matters: Line and Arc come before Curve because they derive from it, so moving the Curve
 * test up would wrap them as plain curves.
 */
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.Geometry;

namespace Prisarix.RPlatform.Realization.Geometry
{
    public sealed class GeometryObjectFactory : IGeometryObjectFactory
    {
        public IGeometryObject Get(IGeometryObject revitObject)
        {
            Guard.ThrowIf.Argument.IsNull(revitObject, nameof(revitObject));
            // Throws InvalidCastException for an IGeometryObject that is not this layer's
            // GeometryObject.
            var geometryObject = ((GeometryObject) revitObject).RevitObject;
            if (geometryObject is Autodesk.Revit.DB.Line line)
            {
                return new Line(line);
            }

            if (geometryObject is Autodesk.Revit.DB.Arc arc)
            {
                return new Arc(arc);
            }

            // Any curve that is neither a line nor an arc gets the general Curve wrapper.
            if (geometryObject is Autodesk.Revit.DB.Curve curve)
            {
                return new Curve(curve);
            }

            if (geometryObject is Autodesk.Revit.DB.Solid solid)
            {
                return new Solid(solid);
            }

            if (geometryObject is Autodesk.Revit.DB.Face revitFace)
            {
                return new Face(revitFace);
            }

            if (geometryObject is Autodesk.Revit.DB.Mesh mesh)
            {
                return new Mesh(mesh);
            }

            if (geometryObject is Autodesk.Revit.DB.GeometryInstance instance)
            {
                return new GeometryInstance(instance);
            }

            // Any other host type falls back to a plain GeometryObject, so the result is never
            // null.
            return new GeometryObject(geometryObject);
        }
    }
}
