using System;
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RPlatform.Realization.General;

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

        /// <summary>
        /// The category of the graphics style the object is drawn with (e.g. a light source), or
        /// the invalid id when the object has no style in the document.
        /// </summary>
        public RevitElementId GetGraphicStyleCategory(IRevitDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            var style = ((RevitDocument) document).Document.GetElement(RevitObject.GraphicsStyleId) as GraphicsStyle;
            return style?.GraphicsStyleCategory?.Id.ToPrisarixId() ?? RevitElementId.Invalid;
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
