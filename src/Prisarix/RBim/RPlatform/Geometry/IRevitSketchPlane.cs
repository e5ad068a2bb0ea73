/*
 * Sketch plane element that yields an element reference to its plane.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Geometry
{
    /// <summary>
    /// Revit.DB.SketchPlane
    /// </summary>
    public interface IRevitSketchPlane : IRevitElement
    {
        IElementReference GetPlaneReference();
    }
}
