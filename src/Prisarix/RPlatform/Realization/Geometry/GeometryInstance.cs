/*
 * Wraps a host geometry instance and gives access to its geometry as wrapper GeometryElements.
 * Both getters return null when the instance transform is not conformal, and null when the host
 * returns no geometry.
 */
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.Geometry;

namespace Prisarix.RPlatform.Realization.Geometry
{
    sealed class GeometryInstance : GeometryObject, IGeometryInstance
    {
        private Autodesk.Revit.DB.GeometryInstance RevitGeometryInstance { get; }

        public GeometryInstance(Autodesk.Revit.DB.GeometryInstance revitGeometryInstance) : base(
            revitGeometryInstance)
        {
            Guard.ThrowIf.Argument.IsNull(revitGeometryInstance, nameof(revitGeometryInstance));
            RevitGeometryInstance = revitGeometryInstance;
        }

        public IGeometryElement GetInstanceGeometry()
        {
            if (!RevitGeometryInstance.Transform.IsConformal)
                return null;
            // Instance geometry is given in model coordinates with the instance transform applied,
            // whereas symbol geometry stays in the symbol's own coordinates.
            return NewGeometryElement(RevitGeometryInstance.GetInstanceGeometry());
        }

        public IGeometryElement GetSymbolGeometry()
        {
            if (!RevitGeometryInstance.Transform.IsConformal)
                return null;
            return NewGeometryElement(RevitGeometryInstance.GetSymbolGeometry());
        }

        private IGeometryElement NewGeometryElement(Autodesk.Revit.DB.GeometryElement instanceGeometry)
        {
            // Passes the host's null through instead of wrapping it, because the GeometryElement
            // constructor rejects null.
            return instanceGeometry == null ? null : new GeometryElement(instanceGeometry);
        }
    }
}
