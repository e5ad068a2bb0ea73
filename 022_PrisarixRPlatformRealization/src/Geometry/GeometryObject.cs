using System;
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.Geometry;

namespace Prisarix.RPlatform.Realization.Geometry
{
    /// <summary>
    /// Equality and hashing delegate to the wrapped host object, so two wrappers of the same object
    /// compare equal.
    /// </summary>
    class GeometryObject : IGeometryObject
    {
        public Autodesk.Revit.DB.GeometryObject RevitObject { get; }

        internal GeometryObject(Autodesk.Revit.DB.GeometryObject revitObject)
        {
            Guard.ThrowIf.Argument.IsNull(revitObject, nameof(revitObject));
            RevitObject = revitObject;
        }

        public override int GetHashCode()
        {
            return RevitObject.GetHashCode();
        }

        public bool Equals(IGeometryObject other)
        {
            // Casts to GeometryObject, so comparing with another IGeometryObject implementation
            // throws InvalidCastException.
            return other != null && RevitObject.Equals(((GeometryObject) other).RevitObject);
        }

        public override bool Equals(object obj)
        {
            return obj is IGeometryObject geometryObject && Equals(geometryObject);
        }
    }
}
